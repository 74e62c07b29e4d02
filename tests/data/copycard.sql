-- 复制 on an edited material's card (ListCardJobTests): materials CCM1 and CCM2, each one a raw material may be.
delete from xlxsbjcl where xlxsbjcl_bjclid in ('CCM1', 'CCM2') or xlxsbjcl_bjclmc = '卡上复制材料';
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_tybz, xlxsbjcl_jgybjclid, xlxsbjcl_qyrq) values ('CCM1', '卡复制材料甲', 'N', ' ', '2026-01-01'), ('CCM2', '卡复制材料乙', 'N', ' ', '2026-01-01');
