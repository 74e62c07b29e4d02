/*
 * Maps one row of table XLXSBJPZ in database DBERP onto an entity that exposes each column as a
 * string property. The TableMap attribute on the class holds the whole SQL set: a list query, a
 * single-row load keyed on XLXSBJPZ_MDID, an update, an insert and a delete. Each property's
 * ColumnMap attribute ties it to a control name, a column, a display title, a length, a field type
 * and a default text. The colon-prefixed bind names in that SQL are the same strings as the
 * properties' DbField values, for example :OLD_XLXSBJPZ_MDID and OldMdId. The class has no
 * methods; an update needs MdId and OldMdId both set, because the row is found by the old key and
 * its key column is rewritten from the new one.
 */
using System;
using System.Web.Security;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    // The mapping carries five SQL texts. QuerySelSql ends with where 1=1, which is always true,
    // so as written it returns every row, and any condition appended to it has to begin with and.
    // Its column list is narrower than EntitySelSql's: most duplicate and collision flags and
    // several other columns, noted on their properties, are absent, so only the single-row load
    // reads them. InsertSql pairs its column list and its values list by position. A new column
    // must therefore go into the same place in both, into EntitySelSql and UpdateSql, and onto a
    // property whose DbField names it.
    [TableMap(DbTableName = "XLXSBJPZ", Umid = 100860062, UseWhr = true, DB = "DBERP", IsWorkFlow = false,
        QuerySelSql = " select XLXSBJPZ_MDID,XLXSBJPZ_BJFLIDS,XLXSBJPZ_KHJSLY,XLXSBJPZ_MRZDR, XLXSBJPZ_XMJSLY,XLXSBJPZ_KHBT,XLXSBJPZ_XMBT, XLXSBJPZ_CLYLZJFS,XLXSBJPZ_ALMXZBJCL,XLXSBJPZ_ZDZDLX,XLXSBJPZ_ZDZDYF,XLXSBJPZ_ZDQRWPID, XLXSBJPZ_ZDBMIDS,XLXSBJPZ_XZKHYQ,XLXSBJPZ_XZXMYQ,XLXSBJPZ_BMYSLIST,XLXSBJPZ_MRXLBZID,XLXSBJPZ_MRDYDJ, XLXSBJPZ_KSDREJCD,XLXSBJPZ_WBPPZXSX,XLXSBJPZ_CPMLIDS,XLXSBJPZ_BJSFTJFS,XLXSBJPZ_JGBID,XLXSBJPZ_WXHYJGBID, XLXSBJPZ_TBJCLID, XLXSBJPZ_LBJCLID,XLXSBJPZ_JGBJJFP,XLXSBJPZ_SJJLYBJCP,XLXSBJPZ_FZCHYZZ,XLXSBJPZ_XHJQSX,XLXSBJPZ_GGJQSX,XLXSBJPZ_MRGXLR,XLXSBJPZ_XJYROLEID,XLXSBJPZ_SJYROLEID,XLXSBJPZ_HJYROLEID,  XLXSBJPZ_JLDWS,XLXSBJPZ_ZDYJLDWS, XLXSBJPZ_XSCPML,XLXSBJPZ_CPCFXLBZ,XLXSBJPZ_ZBLRGS,XLXSBJPZ_BJY,XLXSBJPZ_KHMCXMMCCF,XLXSBJPZ_CPSLCFBL, XLXSBJPZ_TDTGSCLID,XLXSBJPZ_LDTGSCLID,XLXSBJPZ_FJSCGS,XLXSBJPZ_ZDRGHS, XLXSBJPZ_CPFDCF,XLXSBJPZ_MXTMCBL,XLXSBJPZ_MXFDS,XLXSBJPZ_XYFDSCFBL,XLXSBJPZ_DYFDSCFBL,  XLXSBJPZ_XZMXKXX,XLXSBJPZ_YJTZRYLIST,XLXSBJPZ_PLTJKXX,XLXSBJPZ_TJBXYGHJGML,XLXSBJPZ_ZDZD,XLXSBJPZ_YCJGXGLM,XLXSBJPZ_QYBJCPFZJS,XLXSBJPZ_THSFTGKBXH,XLXSBJPZ_TZBLYZID,XLXSBJPZ_KSDYZID,XLXSBJPZ_TZBLYZZLX,XLXSBJPZ_KSDYZZLX,  XLXSBJPZ_WLQSTZBMIDS,XLXSBJPZ_WLQSTZRGHS,XLXSBJPZ_JGPSTZBMIDS,XLXSBJPZ_JGPSTZRGHS,XLXSBJPZ_BQKTZZDXJ,XLXSBJPZ_BQKTZBJ,XLXSBJPZ_YXTZCZBFZR, XLXSBJPZ_WHR,XLXSBJPZ_WHRID,XLXSBJPZ_WHSJ  from XLXSBJPZ where 1=1",
        EntitySelSql = " select XLXSBJPZ_MDID, XLXSBJPZ_MDID as OLD_XLXSBJPZ_MDID, XLXSBJPZ_BJFLIDS,XLXSBJPZ_KHJSLY,XLXSBJPZ_MRZDR,  XLXSBJPZ_XMJSLY,XLXSBJPZ_KHBT,XLXSBJPZ_XMBT,XLXSBJPZ_CLYLZJFS,XLXSBJPZ_ALMXZBJCL,XLXSBJPZ_ZDZDLX,XLXSBJPZ_ZDZDYF,XLXSBJPZ_ZDQRWPID,  XLXSBJPZ_ZDBMIDS,XLXSBJPZ_XZKHYQ,XLXSBJPZ_XZXMYQ,XLXSBJPZ_BMYSLIST,XLXSBJPZ_MRXLBZID,XLXSBJPZ_MRDYDJ, XLXSBJPZ_SQXMBAGL,XLXSBJPZ_KHTXYXZ,XLXSBJPZ_KHLXRCF,XLXSBJPZ_LXDHCF,XLXSBJPZ_KHMCCF,XLXSBJPZ_XMMCCF,XLXSBJPZ_XMMCCZCF,XLXSBJPZ_XMKHMCXZ,XLXSBJPZ_XMMCCZCFGS,XLXSBJPZ_CPCF,XLXSBJPZ_CPCFBL, XLXSBJPZ_CPCFGS,XLXSBJPZ_CPSLCF,XLXSBJPZ_CPSLCFGS,XLXSBJPZ_XHGGCF,XLXSBJPZ_XHGGCFBL,XLXSBJPZ_BAXMKHMCCF,XLXSBJPZ_BAXMMCCF,XLXSBJPZ_BAXMMCTXYCF, XLXSBJPZ_KSDREJCD,XLXSBJPZ_WBPPZXSX,XLXSBJPZ_CPMLIDS,XLXSBJPZ_BJSFTJFS,XLXSBJPZ_BJXFTJFS,XLXSBJPZ_JGBID,XLXSBJPZ_BBYSXH,XLXSBJPZ_MRJSFS, XLXSBJPZ_TBJCLID, XLXSBJPZ_LBJCLID,XLXSBJPZ_JGBJJFP,XLXSBJPZ_YSCPCLCBGS1,XLXSBJPZ_JGBMRBSX,XLXSBJPZ_YXFCDJLDW,XLXSBJPZ_SJJLYBJCP,XLXSBJPZ_FZCHYZZ,XLXSBJPZ_XHJQSX,XLXSBJPZ_GGJQSX,XLXSBJPZ_MRGXLR,XLXSBJPZ_XJYROLEID,XLXSBJPZ_SJYROLEID,XLXSBJPZ_HJYROLEID,  XLXSBJPZ_JLDWS,XLXSBJPZ_ZDYJLDWS,XLXSBJPZ_XSCPML,XLXSBJPZ_CPCFXLBZ,XLXSBJPZ_APPCJSXFS,XLXSBJPZ_WXHYJGBID,XLXSBJPZ_ZBLRGS,XLXSBJPZ_BJY,XLXSBJPZ_KHMCXMMCCF,XLXSBJPZ_CPSLCFBL, XLXSBJPZ_TDTGSCLID,XLXSBJPZ_LDTGSCLID,XLXSBJPZ_FJSCGS,XLXSBJPZ_ZDRGHS,XLXSBJPZ_TBFKZ3BB,XLXSBJPZ_FKSZDSCGCXM,XLXSBJPZ_CPFDCF,XLXSBJPZ_MXTMCBL,XLXSBJPZ_MXFDS,XLXSBJPZ_XYFDSCFBL,XLXSBJPZ_DYFDSCFBL,  XLXSBJPZ_XZMXKXX,XLXSBJPZ_YJTZRYLIST,XLXSBJPZ_PLTJKXX,XLXSBJPZ_TJBXYGHJGML,XLXSBJPZ_ZDZD,XLXSBJPZ_YCJGXGLM,XLXSBJPZ_QYBJCPFZJS,XLXSBJPZ_THSFTGKBXH,XLXSBJPZ_TZBLYZID,XLXSBJPZ_KSDYZID,XLXSBJPZ_TZBLYZZLX,XLXSBJPZ_KSDYZZLX,  XLXSBJPZ_WLQSTZBMIDS,XLXSBJPZ_WLQSTZRGHS,XLXSBJPZ_JGPSTZBMIDS,XLXSBJPZ_JGPSTZRGHS,XLXSBJPZ_BQKTZZDXJ,XLXSBJPZ_BQKTZBJ,XLXSBJPZ_YXTZCZBFZR, XLXSBJPZ_WHR,XLXSBJPZ_WHRID,XLXSBJPZ_WHSJ  from XLXSBJPZ where XLXSBJPZ_MDID=:XLXSBJPZ_MDID",
        UpdateSql =
" update XLXSBJPZ set XLXSBJPZ_MDID=:XLXSBJPZ_MDID,XLXSBJPZ_BJFLIDS=:XLXSBJPZ_BJFLIDS,XLXSBJPZ_KHJSLY=:XLXSBJPZ_KHJSLY,XLXSBJPZ_XMJSLY=:XLXSBJPZ_XMJSLY, XLXSBJPZ_KHBT=:XLXSBJPZ_KHBT,XLXSBJPZ_XMBT=:XLXSBJPZ_XMBT,XLXSBJPZ_CLYLZJFS=:XLXSBJPZ_CLYLZJFS, XLXSBJPZ_ALMXZBJCL=:XLXSBJPZ_ALMXZBJCL, XLXSBJPZ_ZDBMIDS=:XLXSBJPZ_ZDBMIDS,XLXSBJPZ_XZKHYQ=:XLXSBJPZ_XZKHYQ,XLXSBJPZ_XZXMYQ=:XLXSBJPZ_XZXMYQ,XLXSBJPZ_BMYSLIST=:XLXSBJPZ_BMYSLIST,XLXSBJPZ_MRXLBZID=:XLXSBJPZ_MRXLBZID,XLXSBJPZ_MRDYDJ=:XLXSBJPZ_MRDYDJ, XLXSBJPZ_SQXMBAGL=:XLXSBJPZ_SQXMBAGL,XLXSBJPZ_KHTXYXZ=:XLXSBJPZ_KHTXYXZ,XLXSBJPZ_KHLXRCF=:XLXSBJPZ_KHLXRCF,XLXSBJPZ_LXDHCF=:XLXSBJPZ_LXDHCF,XLXSBJPZ_KHMCCF=:XLXSBJPZ_KHMCCF,XLXSBJPZ_XMMCCF=:XLXSBJPZ_XMMCCF,XLXSBJPZ_XMMCCZCF=:XLXSBJPZ_XMMCCZCF, XLXSBJPZ_XMMCCZCFGS=:XLXSBJPZ_XMMCCZCFGS,XLXSBJPZ_CPCF=:XLXSBJPZ_CPCF,XLXSBJPZ_CPCFBL=:XLXSBJPZ_CPCFBL,XLXSBJPZ_CPMLIDS=:XLXSBJPZ_CPMLIDS,XLXSBJPZ_XMKHMCXZ=:XLXSBJPZ_XMKHMCXZ, XLXSBJPZ_CPCFGS=:XLXSBJPZ_CPCFGS,XLXSBJPZ_CPSLCF=:XLXSBJPZ_CPSLCF,XLXSBJPZ_CPSLCFGS=:XLXSBJPZ_CPSLCFGS,XLXSBJPZ_XHGGCF=:XLXSBJPZ_XHGGCF,XLXSBJPZ_XHGGCFBL=:XLXSBJPZ_XHGGCFBL, XLXSBJPZ_BAXMKHMCCF=:XLXSBJPZ_BAXMKHMCCF,XLXSBJPZ_BAXMMCCF=:XLXSBJPZ_BAXMMCCF,XLXSBJPZ_BAXMMCTXYCF=:XLXSBJPZ_BAXMMCTXYCF,XLXSBJPZ_ZDRGHS=:XLXSBJPZ_ZDRGHS, XLXSBJPZ_KSDREJCD=:XLXSBJPZ_KSDREJCD,XLXSBJPZ_WBPPZXSX=:XLXSBJPZ_WBPPZXSX,XLXSBJPZ_TBJCLID=:XLXSBJPZ_TBJCLID, XLXSBJPZ_LBJCLID=:XLXSBJPZ_LBJCLID,XLXSBJPZ_JGBJJFP=:XLXSBJPZ_JGBJJFP,XLXSBJPZ_YSCPCLCBGS1=:XLXSBJPZ_YSCPCLCBGS1,XLXSBJPZ_JGBMRBSX=:XLXSBJPZ_JGBMRBSX,XLXSBJPZ_YXFCDJLDW=:XLXSBJPZ_YXFCDJLDW,XLXSBJPZ_BBYSXH=:XLXSBJPZ_BBYSXH,XLXSBJPZ_MRJSFS=:XLXSBJPZ_MRJSFS, XLXSBJPZ_SJJLYBJCP=:XLXSBJPZ_SJJLYBJCP,XLXSBJPZ_FZCHYZZ=:XLXSBJPZ_FZCHYZZ,XLXSBJPZ_XHJQSX=:XLXSBJPZ_XHJQSX,XLXSBJPZ_GGJQSX=:XLXSBJPZ_GGJQSX,XLXSBJPZ_MRGXLR=:XLXSBJPZ_MRGXLR,XLXSBJPZ_XJYROLEID=:XLXSBJPZ_XJYROLEID,XLXSBJPZ_SJYROLEID=:XLXSBJPZ_SJYROLEID,XLXSBJPZ_HJYROLEID=:XLXSBJPZ_HJYROLEID,XLXSBJPZ_JGBID=:XLXSBJPZ_JGBID,  XLXSBJPZ_JLDWS=:XLXSBJPZ_JLDWS,XLXSBJPZ_ZDYJLDWS=:XLXSBJPZ_ZDYJLDWS, XLXSBJPZ_XSCPML=:XLXSBJPZ_XSCPML,XLXSBJPZ_CPCFXLBZ=:XLXSBJPZ_CPCFXLBZ,XLXSBJPZ_APPCJSXFS=:XLXSBJPZ_APPCJSXFS,XLXSBJPZ_ZDZD=:XLXSBJPZ_ZDZD,XLXSBJPZ_YCJGXGLM=:XLXSBJPZ_YCJGXGLM, XLXSBJPZ_TDTGSCLID = :XLXSBJPZ_TDTGSCLID,XLXSBJPZ_LDTGSCLID=:XLXSBJPZ_LDTGSCLID,XLXSBJPZ_FJSCGS=:XLXSBJPZ_FJSCGS,XLXSBJPZ_BJSFTJFS=:XLXSBJPZ_BJSFTJFS,XLXSBJPZ_BJXFTJFS=:XLXSBJPZ_BJXFTJFS, XLXSBJPZ_XZMXKXX=:XLXSBJPZ_XZMXKXX,XLXSBJPZ_YJTZRYLIST=:XLXSBJPZ_YJTZRYLIST,XLXSBJPZ_PLTJKXX=:XLXSBJPZ_PLTJKXX,XLXSBJPZ_TJBXYGHJGML=:XLXSBJPZ_TJBXYGHJGML,XLXSBJPZ_WXHYJGBID=:XLXSBJPZ_WXHYJGBID,  XLXSBJPZ_TZBLYZID=:XLXSBJPZ_TZBLYZID,XLXSBJPZ_KSDYZID=:XLXSBJPZ_KSDYZID,XLXSBJPZ_TZBLYZZLX=:XLXSBJPZ_TZBLYZZLX,XLXSBJPZ_KSDYZZLX=:XLXSBJPZ_KSDYZZLX,  XLXSBJPZ_TBFKZ3BB = :XLXSBJPZ_TBFKZ3BB,XLXSBJPZ_FKSZDSCGCXM = :XLXSBJPZ_FKSZDSCGCXM,XLXSBJPZ_YXTZCZBFZR=:XLXSBJPZ_YXTZCZBFZR, XLXSBJPZ_QYBJCPFZJS=:XLXSBJPZ_QYBJCPFZJS,XLXSBJPZ_THSFTGKBXH=:XLXSBJPZ_THSFTGKBXH,XLXSBJPZ_ZBLRGS=:XLXSBJPZ_ZBLRGS,XLXSBJPZ_MRZDR=:XLXSBJPZ_MRZDR, XLXSBJPZ_WLQSTZBMIDS=:XLXSBJPZ_WLQSTZBMIDS,XLXSBJPZ_WLQSTZRGHS=:XLXSBJPZ_WLQSTZRGHS,XLXSBJPZ_JGPSTZBMIDS=:XLXSBJPZ_JGPSTZBMIDS,XLXSBJPZ_JGPSTZRGHS=:XLXSBJPZ_JGPSTZRGHS,   XLXSBJPZ_BQKTZZDXJ=:XLXSBJPZ_BQKTZZDXJ,XLXSBJPZ_BQKTZBJ=:XLXSBJPZ_BQKTZBJ,XLXSBJPZ_CPFDCF=:XLXSBJPZ_CPFDCF,XLXSBJPZ_MXTMCBL=:XLXSBJPZ_MXTMCBL,XLXSBJPZ_MXFDS=:XLXSBJPZ_MXFDS,XLXSBJPZ_XYFDSCFBL=:XLXSBJPZ_XYFDSCFBL,XLXSBJPZ_DYFDSCFBL=:XLXSBJPZ_DYFDSCFBL, XLXSBJPZ_ZDZDLX=:XLXSBJPZ_ZDZDLX,XLXSBJPZ_ZDZDYF=:XLXSBJPZ_ZDZDYF,XLXSBJPZ_ZDQRWPID=:XLXSBJPZ_ZDQRWPID, XLXSBJPZ_BJY=:XLXSBJPZ_BJY,XLXSBJPZ_KHMCXMMCCF=:XLXSBJPZ_KHMCXMMCCF,XLXSBJPZ_CPSLCFBL=:XLXSBJPZ_CPSLCFBL, XLXSBJPZ_WHR=:XLXSBJPZ_WHR,XLXSBJPZ_WHRID=:XLXSBJPZ_WHRID,XLXSBJPZ_WHSJ=:XLXSBJPZ_WHSJ  where XLXSBJPZ_MDID=:OLD_XLXSBJPZ_MDID ",
        InsertSql =
" insert into XLXSBJPZ(XLXSBJPZ_MDID,XLXSBJPZ_BJFLIDS,XLXSBJPZ_KHJSLY,  XLXSBJPZ_XMJSLY,XLXSBJPZ_KHBT,XLXSBJPZ_XMBT,XLXSBJPZ_CLYLZJFS,XLXSBJPZ_ALMXZBJCL,  XLXSBJPZ_ZDBMIDS,XLXSBJPZ_XZKHYQ,XLXSBJPZ_XZXMYQ,XLXSBJPZ_BMYSLIST,XLXSBJPZ_MRXLBZID,XLXSBJPZ_MRDYDJ,XLXSBJPZ_MRZDR, XLXSBJPZ_SQXMBAGL,XLXSBJPZ_KHTXYXZ,XLXSBJPZ_KHLXRCF,XLXSBJPZ_LXDHCF,XLXSBJPZ_KHMCCF,XLXSBJPZ_XMMCCF,XLXSBJPZ_XMMCCZCF,XLXSBJPZ_XMKHMCXZ,XLXSBJPZ_XMMCCZCFGS,XLXSBJPZ_CPCF,XLXSBJPZ_CPCFBL, XLXSBJPZ_CPCFGS,XLXSBJPZ_CPSLCF,XLXSBJPZ_CPSLCFGS,XLXSBJPZ_XHGGCF,XLXSBJPZ_XHGGCFBL,XLXSBJPZ_BAXMKHMCCF,XLXSBJPZ_BAXMMCCF,XLXSBJPZ_BAXMMCTXYCF, XLXSBJPZ_KSDREJCD,XLXSBJPZ_WBPPZXSX,XLXSBJPZ_CPMLIDS,XLXSBJPZ_BJSFTJFS,XLXSBJPZ_BJXFTJFS,XLXSBJPZ_JGBID,XLXSBJPZ_WXHYJGBID, XLXSBJPZ_TBJCLID, XLXSBJPZ_LBJCLID,XLXSBJPZ_JGBJJFP,XLXSBJPZ_YSCPCLCBGS1,XLXSBJPZ_JGBMRBSX,XLXSBJPZ_YXFCDJLDW,XLXSBJPZ_SJJLYBJCP,XLXSBJPZ_FZCHYZZ,XLXSBJPZ_XHJQSX,XLXSBJPZ_GGJQSX,XLXSBJPZ_MRGXLR,XLXSBJPZ_XJYROLEID,XLXSBJPZ_SJYROLEID,XLXSBJPZ_HJYROLEID,  XLXSBJPZ_JLDWS,XLXSBJPZ_ZDYJLDWS,XLXSBJPZ_XSCPML,XLXSBJPZ_CPCFXLBZ,XLXSBJPZ_APPCJSXFS,XLXSBJPZ_BBYSXH,XLXSBJPZ_MRJSFS,XLXSBJPZ_ZBLRGS, XLXSBJPZ_TDTGSCLID,XLXSBJPZ_LDTGSCLID,XLXSBJPZ_FJSCGS,XLXSBJPZ_ZDRGHS,XLXSBJPZ_CPFDCF,XLXSBJPZ_MXTMCBL,XLXSBJPZ_MXFDS,XLXSBJPZ_XYFDSCFBL,XLXSBJPZ_DYFDSCFBL,  XLXSBJPZ_XZMXKXX,XLXSBJPZ_YJTZRYLIST,XLXSBJPZ_PLTJKXX,XLXSBJPZ_TJBXYGHJGML,XLXSBJPZ_ZDZD,XLXSBJPZ_YCJGXGLM,XLXSBJPZ_QYBJCPFZJS,XLXSBJPZ_THSFTGKBXH,  XLXSBJPZ_TZBLYZID,XLXSBJPZ_KSDYZID,XLXSBJPZ_TZBLYZZLX,XLXSBJPZ_KSDYZZLX,XLXSBJPZ_TBFKZ3BB,XLXSBJPZ_FKSZDSCGCXM,XLXSBJPZ_YXTZCZBFZR,  XLXSBJPZ_BJY,XLXSBJPZ_KHMCXMMCCF,XLXSBJPZ_CPSLCFBL,  XLXSBJPZ_WLQSTZBMIDS,XLXSBJPZ_WLQSTZRGHS,XLXSBJPZ_JGPSTZBMIDS,XLXSBJPZ_JGPSTZRGHS,XLXSBJPZ_BQKTZZDXJ,XLXSBJPZ_BQKTZBJ,XLXSBJPZ_ZDZDLX,XLXSBJPZ_ZDZDYF,XLXSBJPZ_ZDQRWPID, XLXSBJPZ_WHR,XLXSBJPZ_WHRID,XLXSBJPZ_WHSJ)  values(:XLXSBJPZ_MDID,:XLXSBJPZ_BJFLIDS,:XLXSBJPZ_KHJSLY,  :XLXSBJPZ_XMJSLY,:XLXSBJPZ_KHBT,:XLXSBJPZ_XMBT,:XLXSBJPZ_CLYLZJFS,:XLXSBJPZ_ALMXZBJCL,  :XLXSBJPZ_ZDBMIDS,:XLXSBJPZ_XZKHYQ,:XLXSBJPZ_XZXMYQ,:XLXSBJPZ_BMYSLIST,:XLXSBJPZ_MRXLBZID,:XLXSBJPZ_MRDYDJ,:XLXSBJPZ_MRZDR, :XLXSBJPZ_SQXMBAGL,:XLXSBJPZ_KHTXYXZ,:XLXSBJPZ_KHLXRCF,:XLXSBJPZ_LXDHCF,:XLXSBJPZ_KHMCCF,:XLXSBJPZ_XMMCCF,:XLXSBJPZ_XMMCCZCF,:XLXSBJPZ_XMKHMCXZ,:XLXSBJPZ_XMMCCZCFGS,:XLXSBJPZ_CPCF,:XLXSBJPZ_CPCFBL, :XLXSBJPZ_CPCFGS,:XLXSBJPZ_CPSLCF,:XLXSBJPZ_CPSLCFGS,:XLXSBJPZ_XHGGCF,:XLXSBJPZ_XHGGCFBL,:XLXSBJPZ_BAXMKHMCCF,:XLXSBJPZ_BAXMMCCF,:XLXSBJPZ_BAXMMCTXYCF, :XLXSBJPZ_KSDREJCD,:XLXSBJPZ_WBPPZXSX,:XLXSBJPZ_CPMLIDS,:XLXSBJPZ_BJSFTJFS,:XLXSBJPZ_BJXFTJFS,:XLXSBJPZ_JGBID,:XLXSBJPZ_WXHYJGBID, :XLXSBJPZ_TBJCLID, :XLXSBJPZ_LBJCLID,:XLXSBJPZ_JGBJJFP,:XLXSBJPZ_YSCPCLCBGS1,:XLXSBJPZ_JGBMRBSX,:XLXSBJPZ_YXFCDJLDW, :XLXSBJPZ_SJJLYBJCP,:XLXSBJPZ_FZCHYZZ,:XLXSBJPZ_XHJQSX,:XLXSBJPZ_GGJQSX,:XLXSBJPZ_MRGXLR,:XLXSBJPZ_XJYROLEID,:XLXSBJPZ_SJYROLEID,:XLXSBJPZ_HJYROLEID,  :XLXSBJPZ_JLDWS,:XLXSBJPZ_ZDYJLDWS,:XLXSBJPZ_XSCPML,:XLXSBJPZ_CPCFXLBZ,:XLXSBJPZ_APPCJSXFS,:XLXSBJPZ_BBYSXH,:XLXSBJPZ_MRJSFS,:XLXSBJPZ_ZBLRGS, :XLXSBJPZ_TDTGSCLID, :XLXSBJPZ_LDTGSCLID, :XLXSBJPZ_FJSCGS,:XLXSBJPZ_ZDRGHS,:XLXSBJPZ_CPFDCF,:XLXSBJPZ_MXTMCBL,:XLXSBJPZ_MXFDS,:XLXSBJPZ_XYFDSCFBL,:XLXSBJPZ_DYFDSCFBL,  :XLXSBJPZ_XZMXKXX,:XLXSBJPZ_YJTZRYLIST,:XLXSBJPZ_PLTJKXX,:XLXSBJPZ_TJBXYGHJGML,:XLXSBJPZ_ZDZD,:XLXSBJPZ_YCJGXGLM,:XLXSBJPZ_QYBJCPFZJS,:XLXSBJPZ_THSFTGKBXH,  :XLXSBJPZ_TZBLYZID,:XLXSBJPZ_KSDYZID,:XLXSBJPZ_TZBLYZZLX,:XLXSBJPZ_KSDYZZLX,:XLXSBJPZ_TBFKZ3BB,:XLXSBJPZ_FKSZDSCGCXM,:XLXSBJPZ_YXTZCZBFZR,  :XLXSBJPZ_BJY,:XLXSBJPZ_KHMCXMMCCF,:XLXSBJPZ_CPSLCFBL,  :XLXSBJPZ_WLQSTZBMIDS,:XLXSBJPZ_WLQSTZRGHS,:XLXSBJPZ_JGPSTZBMIDS,:XLXSBJPZ_JGPSTZRGHS,:XLXSBJPZ_BQKTZZDXJ,:XLXSBJPZ_BQKTZBJ,:XLXSBJPZ_ZDZDLX,:XLXSBJPZ_ZDZDYF,:XLXSBJPZ_ZDQRWPID, :XLXSBJPZ_WHR,:XLXSBJPZ_WHRID,:XLXSBJPZ_WHSJ)",
        DeleteSql = " delete from XLXSBJPZ where XLXSBJPZ_MDID=:XLXSBJPZ_MDID ")]
    public class SalesQuoteConfig : EntityManager
    {
        // Key column, marked IsKey = true, with Length 9 and default "0", and held as text.
        // EntitySelSql and DeleteSql both filter on :XLXSBJPZ_MDID, so this value picks the row to
        // load or to remove, while UpdateSql writes it into the key column. Delete goes by this
        // current value, not by OldMdId: if MdId was changed from "5" to "7" without saving, a
        // delete targets row "7". It is the only column that EntitySelSql reads twice.
        [ColumnMap(CtrlName = "cbxMDID", DbField = "XLXSBJPZ_MDID", IsKey = true, DbTitle = "MDID", IsAllowNull = true, Length = 9, Type = FieldType.String, DefaultValue = "0")]
        public string MdId
        {
            get { return _mdId; }
            set { _mdId = value; }
        }
        private string _mdId;

        // Holds the key the row had when it was loaded: EntitySelSql selects XLXSBJPZ_MDID a
        // second time under the alias OLD_XLXSBJPZ_MDID, which is this property's DbField.
        // UpdateSql finds the row with where XLXSBJPZ_MDID=:OLD_XLXSBJPZ_MDID and sets
        // XLXSBJPZ_MDID from MdId, so a row loaded as "5" and saved with MdId "7" ends up keyed
        // "7". If this value does not match the stored key, the update hits another row or none.
        // QuerySelSql, InsertSql and DeleteSql do not use it, and no table column has this name.
        [ColumnMap(CtrlName = "txtOLDMDID", DbField = "OLD_XLXSBJPZ_MDID", DbTitle = "MDID", IsAllowNull = true, Length = 9, Type = FieldType.String, DefaultValue = "0")]
        public string OldMdId
        {
            get { return _oldMdId; }
            set { _oldMdId = value; }
        }
        private string _oldMdId;

        // Up to 60 characters with an empty default; its DbTitle reads "quote category IDS", so
        // several IDs share one string and the limit covers the whole string. Every statement, the
        // list query included, reads or writes it.
        [ColumnMap(CtrlName = "cbxBJFLIDS", DbField = "XLXSBJPZ_BJFLIDS", DbTitle = "报价分类IDS", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string QuoteCategoryIds
        {
            get { return _quoteCategoryIds; }
            set { _quoteCategoryIds = value; }
        }
        private string _quoteCategoryIds;
        // Eight characters, empty default, DbTitle "price table ID". The list query returns it as
        // well as the single-row load, and both insert and update write it.
        [ColumnMap(CtrlName = "cbxSYJGB", DbField = "XLXSBJPZ_JGBID", DbTitle = "价格表ID", IsAllowNull = true, Length = 8, Type = FieldType.String, DefaultValue = "")]
        public string PriceTableId
        {
            get { return _priceTableId; }
            set { _priceTableId = value; }
        }
        private string _priceTableId;
        // Same shape as PriceTableId (Length 8, empty default) but stored in its own column,
        // XLXSBJPZ_WXHYJGBID. Its DbTitle reads "WeChat member price table ID", so the two price
        // table choices are kept apart.
        [ColumnMap(CtrlName = "cbxWXHYJGBID", DbField = "XLXSBJPZ_WXHYJGBID", DbTitle = "微信会员价格表ID", IsAllowNull = true, Length = 8, Type = FieldType.String, DefaultValue = "")]
        public string WeChatMemberPriceTableId
        {
            get { return _weChatMemberPriceTableId; }
            set { _weChatMemberPriceTableId = value; }
        }
        private string _weChatMemberPriceTableId;
        // Up to 250 characters; the DbTitle "drafting department IDS" marks it as several IDs held
        // in one string, so the 250 limit bounds the whole list rather than each entry.
        [ColumnMap(CtrlName = "cbxZDBMIDS", DbField = "XLXSBJPZ_ZDBMIDS", DbTitle = "制定部门IDS", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string DraftingDeptIds
        {
            get { return _draftingDeptIds; }
            set { _draftingDeptIds = value; }
        }
        private string _draftingDeptIds;
        // Companion to DraftingDeptIds with the same 250-character limit; DbTitle "drafting staff
        // numbers". The list query returns it, so list rows carry it too.
        [ColumnMap(CtrlName = "cbxZDRGHS", DbField = "XLXSBJPZ_ZDRGHS", DbTitle = "制定人工号S", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string DraftingStaffNos
        {
            get { return _draftingStaffNos; }
            set { _draftingStaffNos = value; }
        }
        private string _draftingStaffNos;
        // A one-character String column with an empty default, DbTitle "default drafter". It is
        // typed String rather than Boolean, so it does not take the "N" default that most flags
        // here declare.
        [ColumnMap(CtrlName = "cbxMRZDR", DbField = "XLXSBJPZ_MRZDR", DbTitle = "默认制定人", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string DefaultDrafter
        {
            get { return _defaultDrafter; }
            set { _defaultDrafter = value; }
        }
        private string _defaultDrafter;
        // Up to 10 characters with an empty default, DbTitle "customer search source".
        // ProjectSearchSource below is the matching project setting and has the same size.
        [ColumnMap(CtrlName = "cbxKHJSLY", DbField = "XLXSBJPZ_KHJSLY", DbTitle = "客户检索来源", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string CustomerSearchSource
        {
            get { return _customerSearchSource; }
            set { _customerSearchSource = value; }
        }
        private string _customerSearchSource;
        // Project counterpart of CustomerSearchSource. Both are read by QuerySelSql and
        // EntitySelSql and written by insert and update.
        [ColumnMap(CtrlName = "cbxXMJSLY", DbField = "XLXSBJPZ_XMJSLY", DbTitle = "项目检索来源", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string ProjectSearchSource
        {
            get { return _projectSearchSource; }
            set { _projectSearchSource = value; }
        }
        private string _projectSearchSource;
        // Boolean-typed flag kept as a one-character string whose default is "N"; DbTitle
        // "customer required". Because the property is a string, code that tests it compares text,
        // not a bool.
        [ColumnMap(CtrlName = "chkKHBT", DbField = "XLXSBJPZ_KHBT", DbTitle = "客户必填", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string CustomerRequired
        {
            get { return _customerRequired; }
            set { _customerRequired = value; }
        }
        private string _customerRequired;
        // Project counterpart of CustomerRequired, with the same Length 1 and the same "N"
        // default.
        [ColumnMap(CtrlName = "chkXMBT", DbField = "XLXSBJPZ_XMBT", DbTitle = "项目必填", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProjectRequired
        {
            get { return _projectRequired; }
            set { _projectRequired = value; }
        }
        private string _projectRequired;
        // One-character column typed String, not Boolean, with an empty default; DbTitle "new
        // customer requirement". It can therefore hold any single character, not only a yes/no
        // value.
        [ColumnMap(CtrlName = "cbxXZKHYQ", DbField = "XLXSBJPZ_XZKHYQ", DbTitle = "新增客户要求", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string NewCustomerRequirement
        {
            get { return _newCustomerRequirement; }
            set { _newCustomerRequirement = value; }
        }
        private string _newCustomerRequirement;
        // Project counterpart of NewCustomerRequirement: the same Length 1 String with an empty
        // default.
        [ColumnMap(CtrlName = "cbxXZXMYQ", DbField = "XLXSBJPZ_XZXMYQ", DbTitle = "新增项目要求", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string NewProjectRequirement
        {
            get { return _newProjectRequirement; }
            set { _newProjectRequirement = value; }
        }
        private string _newProjectRequirement;

        // Up to 60 characters, DbTitle "measurement units". The allowed units share one string,
        // separate from CustomMeasureUnits.
        [ColumnMap(CtrlName = "cbxJCJLDWS", DbField = "XLXSBJPZ_JLDWS", DbTitle = "计量单位", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string MeasureUnits
        {
            get { return _measureUnits; }
            set { _measureUnits = value; }
        }
        private string _measureUnits;
        // Also 60 characters, stored in its own column next to XLXSBJPZ_JLDWS in every statement;
        // DbTitle "custom measurement units".
        [ColumnMap(CtrlName = "txtZDYJLDWS", DbField = "XLXSBJPZ_ZDYJLDWS", DbTitle = "自定义计量单位", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string CustomMeasureUnits
        {
            get { return _customMeasureUnits; }
            set { _customMeasureUnits = value; }
        }
        private string _customMeasureUnits;
        // Two-character code, DbTitle "quote upward float". The list query returns it, while it
        // does not return its counterpart QuoteDownFloatMode.
        [ColumnMap(CtrlName = "cbxBJSFTJFS", DbField = "XLXSBJPZ_BJSFTJFS", DbTitle = "报价上浮", IsAllowNull = true, Length = 2, Type = FieldType.String, DefaultValue = "")]
        public string QuoteUpFloatMode
        {
            get { return _quoteUpFloatMode; }
            set { _quoteUpFloatMode = value; }
        }
        private string _quoteUpFloatMode;
        // Same Length 2 as QuoteUpFloatMode, but XLXSBJPZ_BJXFTJFS is absent from QuerySelSql.
        // Only the single-row load, the insert and the update carry it.
        [ColumnMap(CtrlName = "cbxBJXFTJFS", DbField = "XLXSBJPZ_BJXFTJFS", DbTitle = "报价下浮", IsAllowNull = true, Length = 2, Type = FieldType.String, DefaultValue = "")]
        public string QuoteDownFloatMode
        {
            get { return _quoteDownFloatMode; }
            set { _quoteDownFloatMode = value; }
        }
        private string _quoteDownFloatMode;
        // DbTitle "default cable standard ID", up to 10 characters with an empty default; both
        // selects read it.
        [ColumnMap(CtrlName = "cbxMRXLBZID", DbField = "XLXSBJPZ_MRXLBZID", DbTitle = "默认线缆标准ID", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string DefaultCableStandardId
        {
            get { return _defaultCableStandardId; }
            set { _defaultCableStandardId = value; }
        }
        private string _defaultCableStandardId;
        // DbTitle "default voltage level"; the same 10-character limit and empty default as
        // DefaultCableStandardId. Its column comes right after that one in every statement.
        [ColumnMap(CtrlName = "cbxMRDYDJ", DbField = "XLXSBJPZ_MRDYDJ", DbTitle = "默认电压等级", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string DefaultVoltageLevel
        {
            get { return _defaultVoltageLevel; }
            set { _defaultVoltageLevel = value; }
        }
        private string _defaultVoltageLevel;
        // Up to 250 characters, DbTitle "attachment upload formats", so several formats share one
        // string. The control name (txtZCFJGS) and the column (XLXSBJPZ_FJSCGS) differ, so search
        // by DbField when tracing it through the SQL.
        [ColumnMap(CtrlName = "txtZCFJGS", DbField = "XLXSBJPZ_FJSCGS", DbTitle = "附件上传格式", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string AttachmentUploadFormats
        {
            get { return _attachmentUploadFormats; }
            set { _attachmentUploadFormats = value; }
        }
        private string _attachmentUploadFormats;
        // DbTitle "coding elements"; the column name ends in LIST and allows 250 characters, so
        // the whole list lives in one string.
        [ColumnMap(CtrlName = "cbxBMYSLIST", DbField = "XLXSBJPZ_BMYSLIST", DbTitle = "编码要素", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string CodingElements
        {
            get { return _codingElements; }
            set { _codingElements = value; }
        }
        private string _codingElements;
        // Boolean-typed one-character flag whose default is empty rather than "N". Its DbTitle
        // says to record the original quote product when the quote product is locked.
        [ColumnMap(CtrlName = "chkSJJLYBJCP", DbField = "XLXSBJPZ_SJJLYBJCP", DbTitle = "报价产品锁定时记录原报价产品", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "")]
        public string RecordOriginalQuoteProductOnLock
        {
            get { return _recordOriginalQuoteProductOnLock; }
            set { _recordOriginalQuoteProductOnLock = value; }
        }
        private string _recordOriginalQuoteProductOnLock;
        // One-character String code with an empty default; DbTitle "reset factor values on copy".
        [ColumnMap(CtrlName = "cbxFZCHYZZ", DbField = "XLXSBJPZ_FZCHYZZ", DbTitle = "复制重置因子值", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string CopyResetFactorValue
        {
            get { return _copyResetFactorValue; }
            set { _copyResetFactorValue = value; }
        }
        private string _copyResetFactorValue;

        // Flag with default "N", DbTitle "show product catalog". It is separate from
        // ViewableProductCatalogIds, which holds the catalog IDs allowed for viewing.
        [ColumnMap(CtrlName = "chkXSCPML", DbField = "XLXSBJPZ_XSCPML", DbTitle = "显示产品目录", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ShowProductCatalog
        {
            get { return _showProductCatalog; }
            set { _showProductCatalog = value; }
        }
        private string _showProductCatalog;
        // A 60-character String despite the yes/no sound of its DbTitle, "do not distinguish
        // standard". The list query reads its column, XLXSBJPZ_CPCFXLBZ.
        [ColumnMap(CtrlName = "cbxCPCFXLBZ", DbField = "XLXSBJPZ_CPCFXLBZ", DbTitle = "不区分标准", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string NoStandardDistinction
        {
            get { return _noStandardDistinction; }
            set { _noStandardDistinction = value; }
        }
        private string _noStandardDistinction;
        // Boolean flag with an empty default, like SpecExactFilter after it; DbTitle "model exact
        // filtering".
        [ColumnMap(CtrlName = "chkXHJQSX", DbField = "XLXSBJPZ_XHJQSX", DbTitle = "型号精确筛选", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "")]
        public string ModelExactFilter
        {
            get { return _modelExactFilter; }
            set { _modelExactFilter = value; }
        }
        private string _modelExactFilter;
        // Specification counterpart of ModelExactFilter. It is also Boolean with an empty default
        // rather than "N".
        [ColumnMap(CtrlName = "chkGGJQSX", DbField = "XLXSBJPZ_GGJQSX", DbTitle = "规格精确筛选", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "")]
        public string SpecExactFilter
        {
            get { return _specExactFilter; }
            set { _specExactFilter = value; }
        }
        private string _specExactFilter;
        // Boolean flag, DbTitle "entry checked by default". It is one of exactly four Boolean
        // columns here whose default is empty rather than "N"; the others are
        // RecordOriginalQuoteProductOnLock, ModelExactFilter and SpecExactFilter.
        [ColumnMap(CtrlName = "chkMRGXLR", DbField = "XLXSBJPZ_MRGXLR", DbTitle = "默认勾选录入", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "")]
        public string DefaultCheckEntry
        {
            get { return _defaultCheckEntry; }
            set { _defaultCheckEntry = value; }
        }
        private string _defaultCheckEntry;
        // Allows 250 characters despite the singular property name; DbTitle "inquirer". It is the
        // first of three role columns, with ReviewRoleId and PricingRoleId, all the same size.
        [ColumnMap(CtrlName = "cbxXJY", DbField = "XLXSBJPZ_XJYROLEID", DbTitle = "询价员", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string InquiryRoleId
        {
            get { return _inquiryRoleId; }
            set { _inquiryRoleId = value; }
        }
        private string _inquiryRoleId;
        // Second role column, DbTitle "price reviewer". Every statement reads or writes it next to
        // the other two.
        [ColumnMap(CtrlName = "cbxSJY", DbField = "XLXSBJPZ_SJYROLEID", DbTitle = "审价员", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string ReviewRoleId
        {
            get { return _reviewRoleId; }
            set { _reviewRoleId = value; }
        }
        private string _reviewRoleId;
        // Third role column, DbTitle "price checker", with the same 250-character limit.
        [ColumnMap(CtrlName = "cbxHJY", DbField = "XLXSBJPZ_HJYROLEID", DbTitle = "核价员", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string PricingRoleId
        {
            get { return _pricingRoleId; }
            set { _pricingRoleId = value; }
        }
        private string _pricingRoleId;
        // Flag with default "N", DbTitle "do not clear adjusted minimum price". It and
        // KeepQuoteAdjust sit next to each other in every statement.
        [ColumnMap(CtrlName = "chkBQKTZZDXJ", DbField = "XLXSBJPZ_BQKTZZDXJ", DbTitle = "不清空调整最低限价", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string KeepMinPriceAdjust
        {
            get { return _keepMinPriceAdjust; }
            set { _keepMinPriceAdjust = value; }
        }
        private string _keepMinPriceAdjust;
        // Counterpart of KeepMinPriceAdjust for the adjusted quote price, also with default "N".
        [ColumnMap(CtrlName = "chkBQKTZBJ", DbField = "XLXSBJPZ_BQKTZBJ", DbTitle = "不清空调整报价", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string KeepQuoteAdjust
        {
            get { return _keepQuoteAdjust; }
            set { _keepQuoteAdjust = value; }
        }
        private string _keepQuoteAdjust;
        // Ten-character String code with an empty default; DbTitle "material usage append mode".
        [ColumnMap(CtrlName = "cbxCLYLZJFS", DbField = "XLXSBJPZ_CLYLZJFS", DbTitle = "材料用量追加方式", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string MaterialUsageAppendMode
        {
            get { return _materialUsageAppendMode; }
            set { _materialUsageAppendMode = value; }
        }
        private string _materialUsageAppendMode;
        // Flag, default "N", DbTitle "add quote material by column".
        [ColumnMap(CtrlName = "chkALMXZBJCL", DbField = "XLXSBJPZ_ALMXZBJCL", DbTitle = "按栏目新增报价材料", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string AddQuoteMaterialByColumn
        {
            get { return _addQuoteMaterialByColumn; }
            set { _addQuoteMaterialByColumn = value; }
        }
        private string _addQuoteMaterialByColumn;
        // DbTitle "email notification staff"; a single 250-character string holds the whole list.
        [ColumnMap(CtrlName = "cbxYJTZRYLIST", DbField = "XLXSBJPZ_YJTZRYLIST", DbTitle = "邮件通知人员", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string EmailNotifyStaff
        {
            get { return _emailNotifyStaff; }
            set { _emailNotifyStaff = value; }
        }
        private string _emailNotifyStaff;
        // Flag, default "N", DbTitle "pre-sales project filing management". XLXSBJPZ_SQXMBAGL is
        // not in QuerySelSql, so list rows do not carry it.
        [ColumnMap(CtrlName = "chkSQXMBAGL", DbField = "XLXSBJPZ_SQXMBAGL", DbTitle = "售前项目备案管理", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string PreSalesProjectFiling
        {
            get { return _preSalesProjectFiling; }
            set { _preSalesProjectFiling = value; }
        }
        private string _preSalesProjectFiling;
        // Flag, default "N", DbTitle "automatic order collision". The list query returns it,
        // together with AutoCollisionType, AutoCollisionMonth and CollisionConfirmStepId.
        [ColumnMap(CtrlName = "chkZDZD", DbField = "XLXSBJPZ_ZDZD", DbTitle = "自动撞单", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string AutoCollision
        {
            get { return _autoCollision; }
            set { _autoCollision = value; }
        }
        private string _autoCollision;
        // Flag, default "N", DbTitle "hide price-related columns"; the list query returns it.
        [ColumnMap(CtrlName = "chkYCJGXGLM", DbField = "XLXSBJPZ_YCJGXGLM", DbTitle = "隐藏价格相关栏目", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string HidePriceColumns
        {
            get { return _hidePriceColumns; }
            set { _hidePriceColumns = value; }
        }
        private string _hidePriceColumns;
        // Flag, default "N", DbTitle "customer + salesman collision". From here down to
        // FiledProjectNameSalesmanDuplicate, most duplicate and collision settings are absent from
        // QuerySelSql and only the single-row load reads them.
        [ColumnMap(CtrlName = "chkKHXSY", DbField = "XLXSBJPZ_KHTXYXZ", DbTitle = "客户+销售员相撞", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string CustomerSalesmanCollision
        {
            get { return _customerSalesmanCollision; }
            set { _customerSalesmanCollision = value; }
        }
        private string _customerSalesmanCollision;
        // Flag, default "N", DbTitle "customer contact duplicate"; absent from the list query.
        [ColumnMap(CtrlName = "chkKHLXRCF", DbField = "XLXSBJPZ_KHLXRCF", DbTitle = "客户联系人重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string CustomerContactDuplicate
        {
            get { return _customerContactDuplicate; }
            set { _customerContactDuplicate = value; }
        }
        private string _customerContactDuplicate;
        // Flag, default "N", DbTitle "customer phone duplicate", column XLXSBJPZ_LXDHCF; absent
        // from the list query.
        [ColumnMap(CtrlName = "chkLXDHCF", DbField = "XLXSBJPZ_LXDHCF", DbTitle = "客户电话重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string CustomerPhoneDuplicate
        {
            get { return _customerPhoneDuplicate; }
            set { _customerPhoneDuplicate = value; }
        }
        private string _customerPhoneDuplicate;
        // Flag, default "N", DbTitle "customer + customer name duplicate"; absent from the list
        // query.
        [ColumnMap(CtrlName = "chkKHMCCF", DbField = "XLXSBJPZ_KHMCCF", DbTitle = "客户+客户名称重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string CustomerNameDuplicate
        {
            get { return _customerNameDuplicate; }
            set { _customerNameDuplicate = value; }
        }
        private string _customerNameDuplicate;
        // Flag, default "N", DbTitle "project name duplicate"; absent from the list query.
        [ColumnMap(CtrlName = "chkXMMCCF", DbField = "XLXSBJPZ_XMMCCF", DbTitle = "项目名称重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProjectNameDuplicate
        {
            get { return _projectNameDuplicate; }
            set { _projectNameDuplicate = value; }
        }
        private string _projectNameDuplicate;
        // Flag, default "N", DbTitle "project name phrase duplicate". PhraseDuplicateCount, titled
        // "phrase duplicate count", has its own column, and the list query returns neither.
        [ColumnMap(CtrlName = "chkXMMCCZCF", DbField = "XLXSBJPZ_XMMCCZCF", DbTitle = "项目名称词组重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProjectNamePhraseDuplicate
        {
            get { return _projectNamePhraseDuplicate; }
            set { _projectNamePhraseDuplicate = value; }
        }
        private string _projectNamePhraseDuplicate;
        // Flag, default "N", DbTitle "project customer name collision"; absent from the list
        // query.
        [ColumnMap(CtrlName = "chkXMKHMCXZ", DbField = "XLXSBJPZ_XMKHMCXZ", DbTitle = "项目客户名称相撞", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProjectCustomerNameCollision
        {
            get { return _projectCustomerNameCollision; }
            set { _projectCustomerNameCollision = value; }
        }
        private string _projectCustomerNameCollision;
        // Flag, default "N". Unlike most neighbouring duplicate flags, XLXSBJPZ_KHMCXMMCCF is
        // returned by QuerySelSql.
        [ColumnMap(CtrlName = "chkKHMCXMMCCF", DbField = "XLXSBJPZ_KHMCXMMCCF", DbTitle = "客户名称项目名称重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string CustomerNameProjectNameDuplicate
        {
            get { return _customerNameProjectNameDuplicate; }
            set { _customerNameProjectNameDuplicate = value; }
        }
        private string _customerNameProjectNameDuplicate;
        // Typed Number with Length 22 and default "0", yet held as a string, so any arithmetic
        // needs a parse first. int.Parse or decimal.Parse throws FormatException on an empty
        // string.
        [ColumnMap(CtrlName = "txtCZCFGS", DbField = "XLXSBJPZ_XMMCCZCFGS", DbTitle = "词组重复个数", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string PhraseDuplicateCount
        {
            get { return _phraseDuplicateCount; }
            set { _phraseDuplicateCount = value; }
        }
        private string _phraseDuplicateCount;
        // Flag, default "N", DbTitle "product duplicate". ProductDuplicateRatio and
        // ProductDuplicateCount follow as separate Number columns, and the list query returns none
        // of the three.
        [ColumnMap(CtrlName = "chkCPCF", DbField = "XLXSBJPZ_CPCF", DbTitle = "产品重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProductDuplicate
        {
            get { return _productDuplicate; }
            set { _productDuplicate = value; }
        }
        private string _productDuplicate;
        // Number column, Length 22, default "0", DbTitle "product duplicate ratio". It is stored
        // as text, and the code here sets no range on it.
        [ColumnMap(CtrlName = "txtCPCFBL", DbField = "XLXSBJPZ_CPCFBL", DbTitle = "产品重复比例", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string ProductDuplicateRatio
        {
            get { return _productDuplicateRatio; }
            set { _productDuplicateRatio = value; }
        }
        private string _productDuplicateRatio;
        // Number column with default "0", DbTitle "product duplicate count"; absent from the list
        // query.
        [ColumnMap(CtrlName = "txtCPCFGS", DbField = "XLXSBJPZ_CPCFGS", DbTitle = "产品重复个数", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string ProductDuplicateCount
        {
            get { return _productDuplicateCount; }
            set { _productDuplicateCount = value; }
        }
        private string _productDuplicateCount;
        // Number column, default "0", DbTitle "product quantity duplicate ratio". Unlike
        // ProductQuantityDuplicateCount further down, the list query returns it.
        [ColumnMap(CtrlName = "txtCPSLCFBL", DbField = "XLXSBJPZ_CPSLCFBL", DbTitle = "产品数量重复比例", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string ProductQuantityDuplicateRatio
        {
            get { return _productQuantityDuplicateRatio; }
            set { _productQuantityDuplicateRatio = value; }
        }
        private string _productQuantityDuplicateRatio;

        // Flag, default "N", DbTitle "product segment duplicate". QuerySelSql returns it and the
        // four Number columns after it.
        [ColumnMap(CtrlName = "chkCPFDCF", DbField = "XLXSBJPZ_CPFDCF", DbTitle = "产品分段重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProductSegmentDuplicate
        {
            get { return _productSegmentDuplicate; }
            set { _productSegmentDuplicate = value; }
        }
        private string _productSegmentDuplicate;
        // Number, default "0", DbTitle "detail item difference ratio".
        [ColumnMap(CtrlName = "txtMXTMCBL", DbField = "XLXSBJPZ_MXTMCBL", DbTitle = "明细条目差比例", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string DetailItemDiffRatio
        {
            get { return _detailItemDiffRatio; }
            set { _detailItemDiffRatio = value; }
        }
        private string _detailItemDiffRatio;
        // Number, default "0", DbTitle "detail segment count". The next two ratios are titled as
        // the duplicate ratios below and above this segment count.
        [ColumnMap(CtrlName = "txtMXFDS", DbField = "XLXSBJPZ_MXFDS", DbTitle = "明细分段数", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string DetailSegmentCount
        {
            get { return _detailSegmentCount; }
            set { _detailSegmentCount = value; }
        }
        private string _detailSegmentCount;
        // Number, default "0", DbTitle "duplicate ratio below segment count".
        [ColumnMap(CtrlName = "txtXYFDSCFBL", DbField = "XLXSBJPZ_XYFDSCFBL", DbTitle = "小于分段数重复比例", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string BelowSegmentDuplicateRatio
        {
            get { return _belowSegmentDuplicateRatio; }
            set { _belowSegmentDuplicateRatio = value; }
        }
        private string _belowSegmentDuplicateRatio;
        // Number, default "0", DbTitle "duplicate ratio above segment count". Its column directly
        // follows the below-count ratio in every statement.
        [ColumnMap(CtrlName = "txtDYFDSCFBL", DbField = "XLXSBJPZ_DYFDSCFBL", DbTitle = "大于分段数重复比例", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string AboveSegmentDuplicateRatio
        {
            get { return _aboveSegmentDuplicateRatio; }
            set { _aboveSegmentDuplicateRatio = value; }
        }
        private string _aboveSegmentDuplicateRatio;

        // Flag, default "N", DbTitle "product + quantity duplicate". Like its count below, it is
        // absent from the list query.
        [ColumnMap(CtrlName = "chkCPSLCF", DbField = "XLXSBJPZ_CPSLCF", DbTitle = "产品+数量重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ProductQuantityDuplicate
        {
            get { return _productQuantityDuplicate; }
            set { _productQuantityDuplicate = value; }
        }
        private string _productQuantityDuplicate;
        // Number, default "0". It is absent from the list query, although
        // ProductQuantityDuplicateRatio is present there.
        [ColumnMap(CtrlName = "txtCPSLCFGS", DbField = "XLXSBJPZ_CPSLCFGS", DbTitle = "产品+数量重复个数", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string ProductQuantityDuplicateCount
        {
            get { return _productQuantityDuplicateCount; }
            set { _productQuantityDuplicateCount = value; }
        }
        private string _productQuantityDuplicateCount;
        // Flag, default "N", DbTitle "only model and specification duplicate"; absent from the
        // list query.
        [ColumnMap(CtrlName = "chkJXHGGCF", DbField = "XLXSBJPZ_XHGGCF", DbTitle = "仅型号规格重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string ModelSpecDuplicateOnly
        {
            get { return _modelSpecDuplicateOnly; }
            set { _modelSpecDuplicateOnly = value; }
        }
        private string _modelSpecDuplicateOnly;
        // Number, default "0", DbTitle "model specification duplicate ratio"; absent from the list
        // query.
        [ColumnMap(CtrlName = "txtXHGGCFBL", DbField = "XLXSBJPZ_XHGGCFBL", DbTitle = "型号规格重复比例", IsAllowNull = true, Length = 22, Type = FieldType.Number, DefaultValue = "0")]
        public string ModelSpecDuplicateRatio
        {
            get { return _modelSpecDuplicateRatio; }
            set { _modelSpecDuplicateRatio = value; }
        }
        private string _modelSpecDuplicateRatio;
        // Flag, default "N", DbTitle "filed project customer name duplicate". All three
        // filed-project flags here are absent from the list query.
        [ColumnMap(CtrlName = "chkBAXMKHMC", DbField = "XLXSBJPZ_BAXMKHMCCF", DbTitle = "备案项目客户名称重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string FiledProjectCustomerNameDuplicate
        {
            get { return _filedProjectCustomerNameDuplicate; }
            set { _filedProjectCustomerNameDuplicate = value; }
        }
        private string _filedProjectCustomerNameDuplicate;
        // Flag, default "N", DbTitle "filed project name duplicate".
        [ColumnMap(CtrlName = "chkBAXMMC", DbField = "XLXSBJPZ_BAXMMCCF", DbTitle = "备案项目名称重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string FiledProjectNameDuplicate
        {
            get { return _filedProjectNameDuplicate; }
            set { _filedProjectNameDuplicate = value; }
        }
        private string _filedProjectNameDuplicate;
        // Flag, default "N", DbTitle "filed project name + salesman duplicate", column
        // XLXSBJPZ_BAXMMCTXYCF.
        [ColumnMap(CtrlName = "chkBAXMXSY", DbField = "XLXSBJPZ_BAXMMCTXYCF", DbTitle = "备案项目名称+销售员重复", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string FiledProjectNameSalesmanDuplicate
        {
            get { return _filedProjectNameSalesmanDuplicate; }
            set { _filedProjectNameSalesmanDuplicate = value; }
        }
        private string _filedProjectNameSalesmanDuplicate;
        // Thirty-character String, DbTitle "automatic collision type", empty default; the list
        // query reads it.
        [ColumnMap(CtrlName = "cbxZDZDLX", DbField = "XLXSBJPZ_ZDZDLX", DbTitle = "自动撞单类型", IsAllowNull = true, Length = 30, Type = FieldType.String, DefaultValue = "")]
        public string AutoCollisionType
        {
            get { return _autoCollisionType; }
            set { _autoCollisionType = value; }
        }
        private string _autoCollisionType;
        // Ten-character String with an empty default, DbTitle "do not validate". As a String
        // rather than a Boolean it is not limited to one character.
        [ColumnMap(CtrlName = "cbxBJY", DbField = "XLXSBJPZ_BJY", DbTitle = "不校验", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string SkipValidation
        {
            get { return _skipValidation; }
            set { _skipValidation = value; }
        }
        private string _skipValidation;
        // Number with Length 8 and default "0", DbTitle "automatic collision months". Like every
        // Number column here, the class holds it as a string.
        [ColumnMap(CtrlName = "txtZDYF", DbField = "XLXSBJPZ_ZDZDYF", DbTitle = "自动撞单月份", IsAllowNull = true, Length = 8, Type = FieldType.Number, DefaultValue = "0")]
        public string AutoCollisionMonth
        {
            get { return _autoCollisionMonth; }
            set { _autoCollisionMonth = value; }
        }
        private string _autoCollisionMonth;
        // 250-character String with an empty default, DbTitle "collision confirmation step"; the
        // list query returns it.
        [ColumnMap(CtrlName = "cbxZDQRHJ", DbField = "XLXSBJPZ_ZDQRWPID", DbTitle = "撞单确认环节", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string CollisionConfirmStepId
        {
            get { return _collisionConfirmStepId; }
            set { _collisionConfirmStepId = value; }
        }
        private string _collisionConfirmStepId;
        // One-character String code with an empty default, DbTitle "quick import second-level
        // menu".
        [ColumnMap(CtrlName = "cbxKSDREJCD", DbField = "XLXSBJPZ_KSDREJCD", DbTitle = "快速导入二级菜单", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string QuickImportSubMenu
        {
            get { return _quickImportSubMenu; }
            set { _quickImportSubMenu = value; }
        }
        private string _quickImportSubMenu;
        // Ten-character String whose declared default is "A". That makes it the only String
        // default here other than the "0" on MdId, OldMdId and MobileApprovalStyle. DbTitle
        // "voltage & standard match execution".
        [ColumnMap(CtrlName = "cbxWBPPZXSX", DbField = "XLXSBJPZ_WBPPZXSX", DbTitle = "电压&标准匹配执行", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "A")]
        public string VoltageStandardMatchExec
        {
            get { return _voltageStandardMatchExec; }
            set { _voltageStandardMatchExec = value; }
        }
        private string _voltageStandardMatchExec;
        // Flag, default "N", DbTitle "enable quote product assisted search".
        [ColumnMap(CtrlName = "chkQYBJCPFZJS", DbField = "XLXSBJPZ_QYBJCPFZJS", DbTitle = "启用报价产品辅助检索", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string EnableQuoteProductAssistSearch
        {
            get { return _enableQuoteProductAssistSearch; }
            set { _enableQuoteProductAssistSearch = value; }
        }
        private string _enableQuoteProductAssistSearch;
        // Flag, default "N". Its DbTitle asks whether a generic-model replacement skips models
        // that can already be quoted.
        [ColumnMap(CtrlName = "chkTHSFTGKBXH", DbField = "XLXSBJPZ_THSFTGKBXH", DbTitle = "通用型号替换是否跳过可报型号", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string GenericModelReplaceSkip
        {
            get { return _genericModelReplaceSkip; }
            set { _genericModelReplaceSkip = value; }
        }
        private string _genericModelReplaceSkip;
        // Twenty-character String, DbTitle "copper quote material". AluminumQuoteMaterialId is the
        // aluminium setting with the same size.
        [ColumnMap(CtrlName = "cbxTBJCLID", DbField = "XLXSBJPZ_TBJCLID", DbTitle = "铜报价材料", IsAllowNull = true, Length = 20, Type = FieldType.String, DefaultValue = "")]
        public string CopperQuoteMaterialId
        {
            get { return _copperQuoteMaterialId; }
            set { _copperQuoteMaterialId = value; }
        }
        private string _copperQuoteMaterialId;
        // Aluminium counterpart of CopperQuoteMaterialId: 20 characters with an empty default.
        [ColumnMap(CtrlName = "cbxLBJCLID", DbField = "XLXSBJPZ_LBJCLID", DbTitle = "铝报价材料", IsAllowNull = true, Length = 20, Type = FieldType.String, DefaultValue = "")]
        public string AluminumQuoteMaterialId
        {
            get { return _aluminumQuoteMaterialId; }
            set { _aluminumQuoteMaterialId = value; }
        }
        private string _aluminumQuoteMaterialId;
        // Ten-character String, not a Boolean; DbTitle "price adjustment needs no price catalog
        // change".
        [ColumnMap(CtrlName = "cbxTJBXYGHJGML", DbField = "XLXSBJPZ_TJBXYGHJGML", DbTitle = "调价不需要更换价格目录", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string AdjustNoCatalogChange
        {
            get { return _adjustNoCatalogChange; }
            set { _adjustNoCatalogChange = value; }
        }
        private string _adjustNoCatalogChange;
        // Despite the formula wording of its DbTitle, this column is a one-character String, so it
        // holds a single character rather than formula text. It is absent from the list query.
        [ColumnMap(CtrlName = "cbxCPLJGS", DbField = "XLXSBJPZ_YSCPCLCBGS1", DbTitle = "出厂价价格表扩充产品料价公式", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string FactoryPriceFormula
        {
            get { return _factoryPriceFormula; }
            set { _factoryPriceFormula = value; }
        }
        private string _factoryPriceFormula;
        // Flag, default "N", DbTitle "price table not effective by default"; absent from the list
        // query.
        [ColumnMap(CtrlName = "chkJGBMRBSX", DbField = "XLXSBJPZ_JGBMRBSX", DbTitle = "价格表默认不生效", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string PriceTableDefaultInactive
        {
            get { return _priceTableDefaultInactive; }
            set { _priceTableDefaultInactive = value; }
        }
        private string _priceTableDefaultInactive;
        // Flag, default "N", DbTitle "allow non-length measurement units"; absent from the list
        // query.
        [ColumnMap(CtrlName = "chkJLDW", DbField = "XLXSBJPZ_YXFCDJLDW", DbTitle = "允许非长度计量单位", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string AllowNonLengthUnit
        {
            get { return _allowNonLengthUnit; }
            set { _allowNonLengthUnit = value; }
        }
        private string _allowNonLengthUnit;
        // Flag, default "N", DbTitle "base price review"; the list query returns it.
        [ColumnMap(CtrlName = "chkJGBJJFP", DbField = "XLXSBJPZ_JGBJJFP", DbTitle = "基价复盘", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string BasePriceReview
        {
            get { return _basePriceReview; }
            set { _basePriceReview = value; }
        }
        private string _basePriceReview;
        // 250-character String, DbTitle "copper conductor material ID". It is far wider than
        // CopperQuoteMaterialId's 20 characters, so the two copper settings have different size
        // limits.
        [ColumnMap(CtrlName = "cbxTDTGSCLID", DbField = "XLXSBJPZ_TDTGSCLID", DbTitle = "铜导体归属材料ID", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string CopperConductorMaterialId
        {
            get { return _copperConductorMaterialId; }
            set { _copperConductorMaterialId = value; }
        }
        private string _copperConductorMaterialId;
        // Aluminium counterpart of CopperConductorMaterialId, also 250 characters.
        [ColumnMap(CtrlName = "cbxLDTGSCLID", DbField = "XLXSBJPZ_LDTGSCLID", DbTitle = "铝导体归属材料ID", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string AluminumConductorMaterialId
        {
            get { return _aluminumConductorMaterialId; }
            set { _aluminumConductorMaterialId = value; }
        }
        private string _aluminumConductorMaterialId;
        // 250-character String, DbTitle "winning bid profit formula". Unlike FactoryPriceFormula,
        // it has room for text.
        [ColumnMap(CtrlName = "cbxZBLRGS", DbField = "XLXSBJPZ_ZBLRGS", DbTitle = "中标利润公式", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string WinBidProfitFormula
        {
            get { return _winBidProfitFormula; }
            set { _winBidProfitFormula = value; }
        }
        private string _winBidProfitFormula;
        // 250-character String, DbTitle "product catalogs allowed for viewing", so the allowed
        // catalog IDs share one string.
        [ColumnMap(CtrlName = "cbxCPML", DbField = "XLXSBJPZ_CPMLIDS", DbTitle = "允许查看的产品目录", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string ViewableProductCatalogIds
        {
            get { return _viewableProductCatalogIds; }
            set { _viewableProductCatalogIds = value; }
        }
        private string _viewableProductCatalogIds;
        // One-character String, DbTitle "APP price lookup filter mode"; absent from the list
        // query.
        [ColumnMap(CtrlName = "cbxXSFS", DbField = "XLXSBJPZ_APPCJSXFS", DbTitle = "APP查价筛选方式", IsAllowNull = true, Length = 1, Type = FieldType.String, DefaultValue = "")]
        public string AppPriceFilterMode
        {
            get { return _appPriceFilterMode; }
            set { _appPriceFilterMode = value; }
        }
        private string _appPriceFilterMode;
        // String with Length 22 and default "0", DbTitle "mobile approval style"; absent from the
        // list query.
        [ColumnMap(CtrlName = "cbxBBYSXH", DbField = "XLXSBJPZ_BBYSXH", DbTitle = "移动端审批样式", IsAllowNull = true, Length = 22, Type = FieldType.String, DefaultValue = "0")]
        public string MobileApprovalStyle
        {
            get { return _mobileApprovalStyle; }
            set { _mobileApprovalStyle = value; }
        }
        private string _mobileApprovalStyle;
        // Two-character String, DbTitle "default calculation mode"; absent from the list query.
        [ColumnMap(CtrlName = "cbxMRJSFS", DbField = "XLXSBJPZ_MRJSFS", DbTitle = "默认计算方式", IsAllowNull = true, Length = 2, Type = FieldType.String, DefaultValue = "")]
        public string DefaultCalcMode
        {
            get { return _defaultCalcMode; }
            set { _defaultCalcMode = value; }
        }
        private string _defaultCalcMode;
        // 60-character String, DbTitle "options for new detail lines".
        [ColumnMap(CtrlName = "txtXZMXKXX", DbField = "XLXSBJPZ_XZMXKXX", DbTitle = "新增明细可选项", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string NewDetailOptions
        {
            get { return _newDetailOptions; }
            set { _newDetailOptions = value; }
        }
        private string _newDetailOptions;
        // 60-character String, DbTitle "batch price adjustment options".
        [ColumnMap(CtrlName = "txtPLTJKXX", DbField = "XLXSBJPZ_PLTJKXX", DbTitle = "批量调价可选项", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string BatchAdjustOptions
        {
            get { return _batchAdjustOptions; }
            set { _batchAdjustOptions = value; }
        }
        private string _batchAdjustOptions;
        // 60-character String, DbTitle "adjustment ratio factor". AdjustRatioFactorValue keeps the
        // factor value in its own column, XLXSBJPZ_TZBLYZZLX.
        [ColumnMap(CtrlName = "cbxTZBLYZ", DbField = "XLXSBJPZ_TZBLYZID", DbTitle = "调整比例因子", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string AdjustRatioFactorId
        {
            get { return _adjustRatioFactorId; }
            set { _adjustRatioFactorId = value; }
        }
        private string _adjustRatioFactorId;
        // 60-character String titled as the value of the adjustment ratio factor; every statement
        // lists it with the tax deduction factor columns.
        [ColumnMap(CtrlName = "cbxTZBLYZZLX", DbField = "XLXSBJPZ_TZBLYZZLX", DbTitle = "调整比例因子因子值", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string AdjustRatioFactorValue
        {
            get { return _adjustRatioFactorValue; }
            set { _adjustRatioFactorValue = value; }
        }
        private string _adjustRatioFactorValue;
        // 60-character String, DbTitle "tax deduction factor". Its value sits in
        // TaxDeductionFactorValue.
        [ColumnMap(CtrlName = "cbxKSDYZ", DbField = "XLXSBJPZ_KSDYZID", DbTitle = "扣税点因子", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string TaxDeductionFactorId
        {
            get { return _taxDeductionFactorId; }
            set { _taxDeductionFactorId = value; }
        }
        private string _taxDeductionFactorId;
        // 60-character String titled as the tax deduction factor value, with an empty default.
        [ColumnMap(CtrlName = "cbxKSDYZZLX", DbField = "XLXSBJPZ_KSDYZZLX", DbTitle = "扣税点因子值", IsAllowNull = true, Length = 60, Type = FieldType.String, DefaultValue = "")]
        public string TaxDeductionFactorValue
        {
            get { return _taxDeductionFactorValue; }
            set { _taxDeductionFactorValue = value; }
        }
        private string _taxDeductionFactorValue;
        // Flag, default "N"; its DbTitle speaks of syncing feedback. Absent from the list query.
        [ColumnMap(CtrlName = "chkTBFKZ3BB", DbField = "XLXSBJPZ_TBFKZ3BB", DbTitle = "同步反馈至3版本", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string SyncFeedbackToV3
        {
            get { return _syncFeedbackToV3; }
            set { _syncFeedbackToV3 = value; }
        }
        private string _syncFeedbackToV3;
        // Flag, default "N", DbTitle "automatically create engineering project on feedback";
        // absent from the list query.
        [ColumnMap(CtrlName = "chkFKSZDSCGCXM", DbField = "XLXSBJPZ_FKSZDSCGCXM", DbTitle = "反馈时自动生成工程项目", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string AutoCreateProjectOnFeedback
        {
            get { return _autoCreateProjectOnFeedback; }
            set { _autoCreateProjectOnFeedback = value; }
        }
        private string _autoCreateProjectOnFeedback;
        // 250-character String, DbTitle "material shortage notification departments"; the
        // department IDs share one string.
        [ColumnMap(CtrlName = "cbxWLQSTZBM", DbField = "XLXSBJPZ_WLQSTZBMIDS", DbTitle = "物料缺失通知部门", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string MaterialShortageNotifyDeptIds
        {
            get { return _materialShortageNotifyDeptIds; }
            set { _materialShortageNotifyDeptIds = value; }
        }
        private string _materialShortageNotifyDeptIds;
        // 250-character String, DbTitle "material shortage notification staff".
        [ColumnMap(CtrlName = "cbxWLQSTZR", DbField = "XLXSBJPZ_WLQSTZRGHS", DbTitle = "物料缺失通知人", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string MaterialShortageNotifyStaff
        {
            get { return _materialShortageNotifyStaff; }
            set { _materialShortageNotifyStaff = value; }
        }
        private string _materialShortageNotifyStaff;
        // 250-character String in column XLXSBJPZ_JGPSTZBMIDS. Every statement reads or writes it
        // next to XLXSBJPZ_JGPSTZRGHS.
        [ColumnMap(CtrlName = "cbxJGPSTZBM", DbField = "XLXSBJPZ_JGPSTZBMIDS", DbTitle = "物料缺失通知部门", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string StructureDerivedNotifyDeptIds
        {
            get { return _structureDerivedNotifyDeptIds; }
            set { _structureDerivedNotifyDeptIds = value; }
        }
        private string _structureDerivedNotifyDeptIds;
        // 250-character String, DbTitle "structure derivation notification staff".
        [ColumnMap(CtrlName = "cbxJGPSTZR", DbField = "XLXSBJPZ_JGPSTZRGHS", DbTitle = "结构派生通知人", IsAllowNull = true, Length = 250, Type = FieldType.String, DefaultValue = "")]
        public string StructureDerivedNotifyStaff
        {
            get { return _structureDerivedNotifyStaff; }
            set { _structureDerivedNotifyStaff = value; }
        }
        private string _structureDerivedNotifyStaff;
        // Flag, default "N", DbTitle "notify the size-weight table owner first".
        [ColumnMap(CtrlName = "chkYXTZCZBFZR", DbField = "XLXSBJPZ_YXTZCZBFZR", DbTitle = "优先通知尺重表负责人", IsAllowNull = true, Length = 1, Type = FieldType.Boolean, DefaultValue = "N")]
        public string PriorityNotifyMeterOwner
        {
            get { return _priorityNotifyMeterOwner; }
            set { _priorityNotifyMeterOwner = value; }
        }
        private string _priorityNotifyMeterOwner;
        // 30-character String, DbTitle "maintainer". XLXSBJPZ_WHR, XLXSBJPZ_WHRID and
        // XLXSBJPZ_WHSJ close the column list of every statement, in that order.
        [ColumnMap(CtrlName = "txtWHR", DbField = "XLXSBJPZ_WHR", DbTitle = "维护人", IsAllowNull = true, Length = 30, Type = FieldType.String, DefaultValue = "")]
        public string MaintainerName
        {
            get { return _maintainerName; }
            set { _maintainerName = value; }
        }
        private string _maintainerName;
        // Ten-character String, DbTitle "maintainer ID".
        [ColumnMap(CtrlName = "txtWHRID", DbField = "XLXSBJPZ_WHRID", DbTitle = "维护人ID", IsAllowNull = true, Length = 10, Type = FieldType.String, DefaultValue = "")]
        public string MaintainerId
        {
            get { return _maintainerId; }
            set { _maintainerId = value; }
        }
        private string _maintainerId;
        // Typed DateTime with Length 18 but held as a string, so the property does no conversion.
        // DateTime.Parse throws FormatException on an empty string, and the empty string is this
        // column's declared default.
        [ColumnMap(CtrlName = "datWHSJ", DbField = "XLXSBJPZ_WHSJ", DbTitle = "维护时间", IsAllowNull = true, Length = 18, Type = FieldType.DateTime, DefaultValue = "")]
        public string MaintainTime
        {
            get { return _maintainTime; }
            set { _maintainTime = value; }
        }
        private string _maintainTime;
    }
}
