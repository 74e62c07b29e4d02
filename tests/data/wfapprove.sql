-- Test records of WorkflowApprovalJobTests (ids WA*): a model and a type-A structure-weight table with one material column.
delete from xlxhb where xlxhb_xlxhid = 'WA-YJV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_xlxhbh, xlxhb_tybz) values ('WA-YJV', '测试用量型号', 'WA-YJV', 'N');
delete from xlxsbjcl where xlxsbjcl_bjclid = 'WACU';
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_bjhq, xlxsbjcl_tybz, xlxsbjcl_zzsl, xlxsbjcl_qyrq) values ('WACU', '铜', '2', 'N', 13, '2026-01-01');
delete from xljgczbml where xljgczbml_jgczbid = 'WAJG01';
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj) values ('WAJG01', '1', '测试用量尺重表', 'A', '系统管理员', 'ADMIN', '2026-12-14 12:00:00');
delete from xljgczblm where xljgczblm_jgczbid = 'WAJG01';
insert into xljgczblm (xljgczblm_jgczbid, xljgczblm_jgczbbbid, xljgczblm_czblmbh, xljgczblm_czblmmc, xljgczblm_clqdl, xljgczblm_bjclid) values ('WAJG01', '1', '1', '导体铜', '第01列', 'WACU');
