-- MaterialJobTests: product material catalogue CMML01 with one item CMWL01 whose specification holds a
-- comma, for the catalogue list's query.
delete from wl where wl_wlid = 'CMWL01';
insert into wl (wl_wlid, wl_mc, wl_gg, wl_tz, wl_cl, wl_jldw, wl_tybz, wl_piid) values
  ('CMWL01', '测试逗号电缆', '3×95+1×50,铠装', ' ', ' ', 'km', 'N', '01');
delete from xlxscpwlml where xlxscpwlml_cpwlmlid = 'CMML01';
insert into xlxscpwlml (xlxscpwlml_cpwlmlid, xlxscpwlml_cpwlmlmc) values ('CMML01', '逗号规格目录');
delete from xlxscpwlmx where xlxscpwlmx_cpwlmlid = 'CMML01';
insert into xlxscpwlmx (xlxscpwlmx_cpwlmlid, xlxscpwlmx_wlid, xlxscpwlmx_whr, xlxscpwlmx_whrid, xlxscpwlmx_whsj) values ('CMML01', 'CMWL01', '系统管理员', 'ADMIN', '2026-12-15 10:00:00');
