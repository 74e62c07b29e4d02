// Stand-in for the platform's document service: files kept in groups (a bill stores its group
// id), in table DOCFILE of db/workflow.sql, and a temp folder for exported files.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO.MISPROAS
{
    public class DocFileInfo
    {
        public double FileId { get; set; }
        public double GroupId { get; set; }
        public string FileName { get; set; } = "";
        public long FileSize { get; set; }
        /// <summary>Who added the file, and when.</summary>
        public string WHR { get; set; } = "";
        public DateTime WHSJ { get; set; }
    }

    public class DocFileResult
    {
        public double GroupId { get; set; }
        public int FileCount { get; set; }
        public double[] FileIdArray { get; set; } = new double[0];
    }

    public class DocGroupResult
    {
        public double[] GroupIdArray { get; set; } = new double[0];
    }

    public static class FileService
    {
        private static TDatabase Db { get { return TContextDatabases.GetDatabase("DBERP"); } }

        /// <summary>A path for fileName in the site's temp folder (work/temp), created when missing.</summary>
        public static string CombineTempPath(string fileName)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "temp");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, Path.GetFileName(fileName));
        }

        public static DocFileInfo[] GetFilesInfo(double groupId)
        {
            return Query("DOCFILE_GROUPID = :pGROUP", groupId);
        }

        /// <summary>The group's attachments only (not the documents the program stores there).</summary>
        public static DocFileInfo[] GetFilesInfoOnlyAttach(double groupId)
        {
            return Query("DOCFILE_GROUPID = :pGROUP and DOCFILE_ATTACH = 'Y'", groupId);
        }

        /// <summary>Adds the stream's contents (from its start) to the group; a group id of 0
        /// starts a new group. A file of the same name in the group is replaced.</summary>
        public static DocFileInfo AddFile(Stream stream, string fileName, double groupId, bool isAttach = true)
        {
            if (stream.CanSeek) stream.Position = 0;
            byte[] content;
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                content = ms.ToArray();
            }
            if (groupId == 0) groupId = NextId("DOCGROUP_SEQ");
            foreach (DocFileInfo old in GetFilesInfo(groupId).Where(f => f.FileName == fileName))
                DeleteFile(groupId, old.FileId);
            return Insert(groupId, fileName, content, isAttach ? "Y" : "N");
        }

        public static void GetFile(double fileId, Stream stream)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select encode(DOCFILE_CONTENT, 'base64') as CONTENT from DOCFILE where DOCFILE_FILEID = :pID");
            sql.ParamByName("pID").Value = fileId;
            DataTable t = Db.OpenDataSet(sql).Tables[0];
            if (t.Rows.Count == 0) throw new FileNotFoundException("文件不存在：" + fileId);
            byte[] b = Convert.FromBase64String(t.Rows[0][0].ToString());
            stream.Write(b, 0, b.Length);
        }

        public static void DeleteFile(double groupId, double fileId)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("delete from DOCFILE where DOCFILE_GROUPID = :pGROUP and DOCFILE_FILEID = :pID");
            sql.ParamByName("pGROUP").Value = groupId;
            sql.ParamByName("pID").Value = fileId;
            Db.ExecSQL(sql);
        }

        public static void DeleteGroup(double groupId)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("delete from DOCFILE where DOCFILE_GROUPID = :pGROUP");
            sql.ParamByName("pGROUP").Value = groupId;
            Db.ExecSQL(sql);
        }

        /// <summary>Copies the files into groupId (0: a new group).</summary>
        public static DocFileResult CopyFiles(double[] fileIds, double groupId)
        {
            if (groupId == 0) groupId = NextId("DOCGROUP_SEQ");
            var ids = new List<double>();
            foreach (double id in fileIds ?? new double[0])
            {
                double newId = NextId("DOCFILE_SEQ");
                SqlBuilder sql = new SqlBuilder(Db);
                sql.Add("insert into DOCFILE (DOCFILE_FILEID, DOCFILE_GROUPID, DOCFILE_FILENAME, DOCFILE_FILESIZE, DOCFILE_ATTACH, DOCFILE_CONTENT, DOCFILE_WHR, DOCFILE_WHSJ)");
                sql.Add(" select cast(:pNEW as numeric), cast(:pGROUP as numeric), DOCFILE_FILENAME, DOCFILE_FILESIZE, DOCFILE_ATTACH, DOCFILE_CONTENT, DOCFILE_WHR, DOCFILE_WHSJ");
                sql.Add(" from DOCFILE where DOCFILE_FILEID = :pID");
                sql.ParamByName("pNEW").Value = newId;
                sql.ParamByName("pGROUP").Value = groupId;
                sql.ParamByName("pID").Value = id;
                if (Db.ExecSQL(sql) > 0) ids.Add(newId);
            }
            return new DocFileResult { GroupId = groupId, FileCount = ids.Count, FileIdArray = ids.ToArray() };
        }

        /// <summary>Makes copyCount copies of a group; one new group id per copy.</summary>
        public static DocGroupResult CopyGroup(double groupId, int copyCount)
        {
            double[] ids = GetFilesInfo(groupId).Select(f => f.FileId).ToArray();
            var groups = new List<double>();
            for (int i = 0; i < copyCount; i++)
                groups.Add(CopyFiles(ids, 0).GroupId);
            return new DocGroupResult { GroupIdArray = groups.ToArray() };
        }

        private static DocFileInfo Insert(double groupId, string fileName, byte[] content, string attach)
        {
            double id = NextId("DOCFILE_SEQ");
            var session = BraraRia.N_MISPRO.CMISproSessionManager.GetCurrentSession();
            DateTime now = DateTime.Now;
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("insert into DOCFILE (DOCFILE_FILEID, DOCFILE_GROUPID, DOCFILE_FILENAME, DOCFILE_FILESIZE, DOCFILE_ATTACH, DOCFILE_CONTENT, DOCFILE_WHR, DOCFILE_WHSJ)");
            sql.Add(" values (:pID, :pGROUP, :pNAME, :pSIZE, :pATTACH, decode(:pCONTENT, 'base64'), :pWHR, :pWHSJ)");
            sql.ParamByName("pID").Value = id;
            sql.ParamByName("pGROUP").Value = groupId;
            sql.ParamByName("pNAME").Value = fileName;
            sql.ParamByName("pSIZE").Value = content.LongLength;
            sql.ParamByName("pATTACH").Value = attach;
            sql.ParamByName("pCONTENT").Value = Convert.ToBase64String(content);
            sql.ParamByName("pWHR").Value = session != null ? session.UserName : "";
            sql.ParamByName("pWHSJ").Value = now;
            Db.ExecSQL(sql);
            return new DocFileInfo { FileId = id, GroupId = groupId, FileName = fileName, FileSize = content.LongLength, WHR = session != null ? session.UserName : "", WHSJ = now };
        }

        private static DocFileInfo[] Query(string where, double groupId)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select DOCFILE_FILEID, DOCFILE_GROUPID, DOCFILE_FILENAME, DOCFILE_FILESIZE, DOCFILE_WHR, DOCFILE_WHSJ from DOCFILE where " + where + " order by DOCFILE_FILEID");
            sql.ParamByName("pGROUP").Value = groupId;
            return Db.OpenDataSet(sql).Tables[0].Rows.Cast<DataRow>().Select(r => new DocFileInfo
            {
                FileId = Convert.ToDouble(r["DOCFILE_FILEID"]),
                GroupId = Convert.ToDouble(r["DOCFILE_GROUPID"]),
                FileName = r["DOCFILE_FILENAME"].ToString(),
                FileSize = r["DOCFILE_FILESIZE"] == DBNull.Value ? 0 : Convert.ToInt64(r["DOCFILE_FILESIZE"]),
                WHR = r["DOCFILE_WHR"].ToString(),
                WHSJ = r["DOCFILE_WHSJ"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["DOCFILE_WHSJ"])
            }).ToArray();
        }

        private static double NextId(string sequence)
        {
            return Convert.ToDouble(Db.OpenDataSet("select nextval('" + sequence + "')").Tables[0].Rows[0][0]);
        }
    }
}

namespace BraraRia.N_MISPROAS.MISproAS
{
    using Impl = BraraRia.N_MISPRO.MISPROAS;

    // The same document service under the service layer's namespace, which some pages import
    // instead of N_MISPRO.MISPROAS. A page must not import both.
    public class DocFileInfo
    {
        public double FileId { get; set; }
        public double GroupId { get; set; }
        public string FileName { get; set; } = "";
        public long FileSize { get; set; }
        public string WHR { get; set; } = "";
        public DateTime WHSJ { get; set; }

        internal static DocFileInfo From(Impl.DocFileInfo f)
        {
            return new DocFileInfo { FileId = f.FileId, GroupId = f.GroupId, FileName = f.FileName, FileSize = f.FileSize, WHR = f.WHR, WHSJ = f.WHSJ };
        }
    }

    public class DocFileResult
    {
        public double GroupId { get; set; }
        public int FileCount { get; set; }
        public double[] FileIdArray { get; set; } = new double[0];
    }

    public class DocGroupResult
    {
        public double[] GroupIdArray { get; set; } = new double[0];
    }

    public static class FileService
    {
        public static string CombineTempPath(string fileName) { return Impl.FileService.CombineTempPath(fileName); }
        public static DocFileInfo[] GetFilesInfo(double groupId) { return Impl.FileService.GetFilesInfo(groupId).Select(DocFileInfo.From).ToArray(); }
        public static DocFileInfo[] GetFilesInfoOnlyAttach(double groupId) { return Impl.FileService.GetFilesInfoOnlyAttach(groupId).Select(DocFileInfo.From).ToArray(); }
        public static DocFileInfo AddFile(Stream stream, string fileName, double groupId, bool isAttach = true) { return DocFileInfo.From(Impl.FileService.AddFile(stream, fileName, groupId, isAttach)); }
        public static void GetFile(double fileId, Stream stream) { Impl.FileService.GetFile(fileId, stream); }
        public static void DeleteFile(double groupId, double fileId) { Impl.FileService.DeleteFile(groupId, fileId); }
        public static void DeleteGroup(double groupId) { Impl.FileService.DeleteGroup(groupId); }

        public static DocFileResult CopyFiles(double[] fileIds, double groupId)
        {
            Impl.DocFileResult r = Impl.FileService.CopyFiles(fileIds, groupId);
            return new DocFileResult { GroupId = r.GroupId, FileCount = r.FileCount, FileIdArray = r.FileIdArray };
        }

        public static DocGroupResult CopyGroup(double groupId, int copyCount)
        {
            return new DocGroupResult { GroupIdArray = Impl.FileService.CopyGroup(groupId, copyCount).GroupIdArray };
        }
    }
}
