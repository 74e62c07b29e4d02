-- The mail of the mail card test (CardControlJobTests): a mail of a request's thread whose content is HTML,
-- which the mail card (CLYLZDSQ_MAILInfo) and the reply card (CLYL_YJGTInfo) quote in their HTML editors.
delete from affair where afid = 65040001;
insert into affair (afid, aftitle, afcontent, affromtime, affromusrid, afusrid, afusrname, aftousers, afcopyfor) values
  (65040001, '用量沟通', '<p>请核对 <b>铜</b> 用量</p>', '2026-12-14 09:30:00', 'ADMIN', 'ADMIN', '系统管理员', '系统管理员', '');
