/*
 * Maps an EntityManager subclass onto table XLXSCLQD in database DBERP under module 100860064,
 * with workflow, attachments and UseWhr switched off. It adds no members of its own.
 */
using BraraRia.N_MODEL.Page;


namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(
                        DB = "DBERP",                     
                        DbTableName = "XLXSCLQD",               
                        Umid = 100860064,                   
                        IsWorkFlow = false,           
                        IsAttach = false,            
                        UseWhr = false               
                       )]
    public class CLYLZD_CBZSEntity: EntityManager
    {
    }
}
