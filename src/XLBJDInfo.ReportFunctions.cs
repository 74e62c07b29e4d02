/*
 * Answers the expression functions that a report formula does not define itself. The static
 * handler takes a function name and its raw comma-separated argument text. It writes the result
 * back through two ref parameters: a type tag ("N" for number, "S" for string) and the value as
 * text. Names are matched case-insensitively in one if/else chain covering session lookups, date
 * and time arithmetic, minute formatting, the exponent, sorting and a signature lookup. Any other
 * name is treated as a module name, and the current session's data agent computes the value for
 * that one module. Arguments are split on plain commas with no quoting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Depository;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Database;
using BraraRia.N_PUBLIC.Database.Depository;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_PUBLIC.Message;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_MISPRO.Query;
using BraraRia.N_MISPRO.Utility;
using System.Data;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote 
{
    #region 表达式计算
    public partial class XLBJDInfo : BDOBillBase
    {

        /// <summary>
        /// Name and Params are used without null checks, so callers must pass both. ValueType and
        /// Value act as outputs, but a branch that assigns neither leaves the caller's values in
        /// place; the unmatched-module path is one such branch.
        /// </summary>
        public static void ReportOnUnknownFunction(string Name, string Params, ref string ValueType, ref string Value)
        {
            // The session is fetched on every call, although only GETN, GETS and the module
            // fallback use it.
            CMISproSession aSession = CMISproSessionManager.GetCurrentSession();
            #region 数学类

            // Each branch compares Name.ToUpper() with an upper-case literal, so "getn", "GetN"
            // and "GETN" all select this branch.
            if (Name.ToUpper() == "GETN")
            {
                #region 取计算后数字
                ValueType = "N";
                // The first argument becomes an integer index. When there are more arguments, all
                // text after the first comma goes on unchanged as one string, so "3,a,b" calls
                // GetN(3, "a,b").
                string[] ValueStrs = Params.Split(',');
                if (ValueStrs.Length > 0)
                {
                    if (ValueStrs.Length == 1)
                        Value = aSession.GetN(CMISproConvert.StrToInt(ValueStrs[0]), "").ToString();
                    else
                        Value = aSession.GetN(CMISproConvert.StrToInt(ValueStrs[0]), Params.Substring(Params.IndexOf(",") + 1)).ToString();
                }
                else
                    Value = aSession.GetN(0, Params).ToString();
                #endregion
            }
            else if (Name.ToUpper() == "GETS")
            {
                #region 取计算后字符串
                ValueType = "S";
                // This uses the same argument split as GETN, but the session's string result is
                // returned as is and tagged S.
                string[] ValueStrs = Params.Split(',');
                if (ValueStrs.Length > 0)
                {
                    if (ValueStrs.Length == 1)
                        Value = aSession.GetS(CMISproConvert.StrToInt(ValueStrs[0]), "");
                    else
                        Value = aSession.GetS(CMISproConvert.StrToInt(ValueStrs[0]),Params.Substring(Params.IndexOf(",") + 1));
                }
                else
                    Value = aSession.GetS(0, Params);
                #endregion
            }
            else if (Name.ToUpper() == "DATEDIFF")
            {
                #region 求日期间隔
                ValueType = "N";
                // The span is the second date minus the first, and only whole days count.
                // TimeSpan.Days truncates toward zero, so 47 hours gives 1, and a second date 47
                // hours before the first gives -1.
                string[] ValueStrs = Params.Split(',');
                // Any argument count other than two gives 0 instead of an error.
                if (ValueStrs.Length != 2)
                {
                    Value = "0";
                }
                else
                {
                    TimeSpan ts = CMISproConvert.StrToDateTime(ValueStrs[1]) - CMISproConvert.StrToDateTime(ValueStrs[0]);
                    Value = ts.Days.ToString();
                }
                #endregion
            }
            else if (Name.ToUpper() == "DATEADD")
            {
                #region 日期向上累计

                ValueType = "S";
                // The arguments are part name, amount and date, in that order. A wrong count gives
                // an empty string.
                string[] ValueStrs = Params.Split(',');
                if (ValueStrs.Length != 3)
                {
                    Value = "";
                }
                else
                {
                    // The part name is upper-cased, so "day" and "DAY" reach the same case below.
                    string DatePart = ValueStrs[0].ToUpper();
                    int AddPart = CMISproConvert.StrToInt(ValueStrs[1]);
                    string DateType = "";
                    // Trimmed input longer than 10 characters is taken to carry a time of day,
                    // because a bare yyyy-MM-dd date is exactly 10 characters. This decides
                    // whether DAY and the larger parts keep the time in their output.
                    if (ValueStrs[2].Trim().Length > 10)
                    {
                        DateType = "Time";
                    }
                    else
                    {
                        DateType = "Date";
                    }

                    DateTime TempValue = CMISproConvert.StrToDateTime(ValueStrs[2]);

                    switch (DatePart)
                    {
                        // Hour, minute and second parts always print the full date and time,
                        // whatever the input length.
                        case "HOUR":
                            Value = TempValue.AddHours(AddPart).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "MINUTE":
                            Value = TempValue.AddMinutes(AddPart).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "SECOND":
                            Value = TempValue.AddSeconds(AddPart).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "DAY":
                            if (DateType == "Time")
                                Value = TempValue.AddDays(AddPart).ToString("yyyy-MM-dd HH:mm:ss");
                            else
                                Value = TempValue.AddDays(AddPart).ToString("yyyy-MM-dd");
                            break;
                        // A week is counted as 7 days, so an amount of 2 adds 14 days.
                        case "WEEK":
                            if (DateType == "Time")
                                Value = TempValue.AddDays(AddPart * 7).ToString("yyyy-MM-dd HH:mm:ss");
                            else
                                Value = TempValue.AddDays(AddPart * 7).ToString("yyyy-MM-dd");
                            break;
                        case "MONTH":
                            if (DateType == "Time")
                                Value = TempValue.AddMonths(AddPart).ToString("yyyy-MM-dd HH:mm:ss");
                            else
                                Value = TempValue.AddMonths(AddPart).ToString("yyyy-MM-dd");
                            break;
                        // A quarter is counted as 3 months. AddMonths clamps the day to the target
                        // month's length, so the 31st moved into a 30-day month lands on the 30th.
                        case "QUARTER":
                            if (DateType == "Time")
                                Value = TempValue.AddMonths(AddPart * 3).ToString("yyyy-MM-dd HH:mm:ss");
                            else
                                Value = TempValue.AddMonths(AddPart * 3).ToString("yyyy-MM-dd");
                            break;
                        case "YEAR":
                            if (DateType == "Time")
                                Value = TempValue.AddYears(AddPart).ToString("yyyy-MM-dd HH:mm:ss");
                            else
                                Value = TempValue.AddYears(AddPart).ToString("yyyy-MM-dd");
                            break;
                        // An unrecognized part name gives an empty string.
                        default:
                            Value = "";
                            break;
                    }

                }
                #endregion
            }
            else if (Name.ToUpper() == "ADDTIME")
            {
                #region 累加时间函数
                ValueType = "S";
                // This adds two hours:minutes values, and the hour total is not wrapped at 24. For
                // example, 20:50 plus 5:20 gives minutes 70, which becomes 10 with a carry of 1,
                // and hours 20+5+1, so the result is 26:10.
                string[] ValueStrs = Params.Split(',');

                // Any argument count other than two gives an empty string.
                if (ValueStrs.Length != 2)
                {
                    Value = "";
                }
                else
                {
                    // Each argument must contain a colon, because element 1 of its split is read;
                    // without one, GetValue(1) throws.
                    string FirstHH = ValueStrs[0].Trim().Split(':').GetValue(0).ToString().Trim();
                    string FirstMM = ValueStrs[0].Trim().Split(':').GetValue(1).ToString().Trim();
                    string SecondHH = ValueStrs[1].Trim().Split(':').GetValue(0).ToString().Trim();
                    string SecondMM = ValueStrs[1].Trim().Split(':').GetValue(1).ToString().Trim();

                    // Minutes wrap at 60 and the overflow carries into hours. The integer division
                    // inside Floor has already dropped the remainder, so 70 minutes carries
                    // exactly 1.
                    int ResultMM = (CMISproConvert.StrToInt(FirstMM) + CMISproConvert.StrToInt(SecondMM)) % 60;
                    int ResultIfHH = Convert.ToInt32(Math.Floor(Convert.ToDouble((CMISproConvert.StrToInt(FirstMM) + CMISproConvert.StrToInt(SecondMM)) / 60)));
                    // Hours are not padded but minutes are padded to two digits, so 1:5 plus 0:0
                    // gives 1:05.
                    Value = Convert.ToString(CMISproConvert.StrToInt(FirstHH) + CMISproConvert.StrToInt(SecondHH) + ResultIfHH) + ":" + ResultMM.ToString().PadLeft(2, '0');
                }
                #endregion
            }
            else if (Name.ToUpper() == "TIMEDIFF")
            {
                #region 时间差函数
                ValueType = "S";
                // The arguments are first time, second time and output format. A wrong count gives
                // an empty string.
                string[] ValueStrs = Params.Split(',');
                TimeSpan ResultDateTime;

                if (ValueStrs.Length != 3)
                {
                    Value = "";
                }
                else
                {
                    bool Add24H = false;
                    string FirstDate = ValueStrs[0].Trim();
                    string SecondDate = ValueStrs[1].Trim();
                    if (SecondDate.Trim().Equals("24:00"))
                    {//允许24:00类型的时间，系统以23:59计算，结果再补1分钟
                        //转HH时，分钟补1后满60则小时进位
                        Add24H = true;
                        SecondDate = "23:59";
                    }
                    string DateFormat = ValueStrs[2].Trim();
                    bool flag = false;
                    // Trimmed input longer than 5 characters is treated as a full date-time, and a
                    // second value earlier than the first sets flag. Shorter input is a bare HH:mm
                    // time, handled in the else branch.
                    if (FirstDate.Trim().Length > 5)
                    {
                        ResultDateTime = CMISproConvert.StrToDateTime(SecondDate) - CMISproConvert.StrToDateTime(FirstDate);
                        // flag marks a negative span. Every format below prints absolute component
                        // values and prepends "-" when flag is set.
                        if (CMISproConvert.StrToDateTime(SecondDate) < CMISproConvert.StrToDateTime(FirstDate))
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        //如果第二时间小于第一时间，则要加24H
                        if (CMISproConvert.StrToDateTime(SecondDate) < CMISproConvert.StrToDateTime(FirstDate))
                        {
                            ResultDateTime = CMISproConvert.StrToDateTime(SecondDate).AddHours(24) - CMISproConvert.StrToDateTime(FirstDate);
                        }
                        else
                        {
                            ResultDateTime = CMISproConvert.StrToDateTime(SecondDate) - CMISproConvert.StrToDateTime(FirstDate);
                        }
                    }

                    switch (DateFormat)
                    {
                        // Only the span's Hours component is printed and whole days are dropped,
                        // so a span of 1 day 3 hours prints 3.
                        case "HH":
                            if (!Add24H)
                            {
                                Value = flag ? "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours)) : Convert.ToString(Math.Abs(ResultDateTime.Hours));
                            }
                            else
                            {
                                // For 24:00 the span was computed up to 23:59, one minute short.
                                // If its minutes are 59, the restored minute carries into the
                                // hour, so 00:00 to 24:00 computes 23:59 and prints 24.
                                if (Math.Abs(ResultDateTime.Minutes) + 1 >= 60)
                                {
                                    Value = flag ? "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours) + 1) : Convert.ToString(Math.Abs(ResultDateTime.Hours) + 1);
                                }
                                else
                                {
                                    Value = flag ? "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours)) : Convert.ToString(Math.Abs(ResultDateTime.Hours));
                                }
                            }
                            break;
                        // The total is Hours*60 plus Minutes, again ignoring days. For 24:00 the
                        // missing minute is added directly, so 00:00 to 24:00 gives 23*60+59+1 =
                        // 1440.
                        case "MI":
                            if (!Add24H)
                            {
                                Value = flag ? "-" + Convert.ToString((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes)) : Convert.ToString((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes));
                            }
                            else
                            {
                                Value = flag ? "-" + Convert.ToString((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes) + 1) : Convert.ToString((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes) + 1);
                            }
                            break;
                        // Seconds are the same minute total times 60 plus the Seconds component.
                        // For 24:00, 00:00 gives 1440*60 = 86400.
                        case "SS":
                            if (!Add24H)
                            {
                                Value = flag ? "-" + Convert.ToString(((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes)) * 60 + Math.Abs(ResultDateTime.Seconds)) : Convert.ToString(((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes)) * 60 + Math.Abs(ResultDateTime.Seconds));
                            }
                            else
                            {
                                Value = flag ? "-" + Convert.ToString(((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes) + 1) * 60 + Math.Abs(ResultDateTime.Seconds)) : Convert.ToString(((Math.Abs(ResultDateTime.Hours) * 60) + Math.Abs(ResultDateTime.Minutes) + 1) * 60 + Math.Abs(ResultDateTime.Seconds));
                            }
                            break;
                        // Each field is padded to two digits, so 1 hour 5 minutes 3 seconds prints
                        // 01:05:03.
                        case "HH:MI:SS":
                            if (!Add24H)
                            {
                                Value = flag ?
                                    "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0') :
                                    Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0');
                            }
                            else
                            {
                                // When the restored minute reaches 60, the minutes print as
                                // Minutes-59, which is 0 because this case arises only at 59, and
                                // the hour goes up by one. For example, 00:00 to 24:00 prints
                                // 24:00:00.
                                if (Math.Abs(ResultDateTime.Minutes) + 1 >= 60)
                                {
                                    Value = flag ?
                                        "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0') :
                                        Convert.ToString(Math.Abs(ResultDateTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0');
                                }
                                else
                                {
                                    Value = flag ?
                                        "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0') :
                                        Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0');
                                }
                            }
                            break;
                        // This follows the same rules as HH:MI:SS without the seconds field, so
                        // 00:00 to 24:00 prints 24:00.
                        case "HH:MI":
                            if (!Add24H)
                            {
                                Value = flag ?
                                    "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes)).PadLeft(2, '0') :
                                    Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes)).PadLeft(2, '0');
                            }
                            else
                            {
                                if (Math.Abs(ResultDateTime.Minutes) + 1 >= 60)
                                {
                                    Value = flag ?
                                        "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) - 59).PadLeft(2, '0') :
                                        Convert.ToString(Math.Abs(ResultDateTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) - 59).PadLeft(2, '0');
                                }
                                else
                                {
                                    Value = flag ?
                                        "-" + Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) + 1).PadLeft(2, '0') :
                                        Convert.ToString(Math.Abs(ResultDateTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) + 1).PadLeft(2, '0');
                                }
                            }
                            break;
                        // Hours are left out of this format. In the 24:00 case a carried minute
                        // shows as 00, and the carried hour appears nowhere.
                        case "MI:SS":
                            if (!Add24H)
                            {
                                Value = flag ?
                                    "-" + Convert.ToString(Math.Abs(ResultDateTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0') :
                                    Convert.ToString(Math.Abs(ResultDateTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0');
                            }
                            else
                            {
                                if (Math.Abs(ResultDateTime.Minutes) + 1 >= 60)
                                {
                                    Value = flag ?
                                        "-" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0') :
                                        Convert.ToString(Math.Abs(ResultDateTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0');
                                }
                                else
                                {
                                    Value = flag ?
                                        "-" + Convert.ToString(Math.Abs(ResultDateTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0') :
                                        Convert.ToString(Math.Abs(ResultDateTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(ResultDateTime.Seconds)).PadLeft(2, '0');
                                }
                            }
                            break;
                        // An unrecognized format gives an empty string.
                        default:
                            Value = "";
                            break;
                    }
                }
                #endregion
            }
            else if (Name.ToUpper() == "FORMATMINUTETOHHMM")
            {
                #region 分钟转化为HH小时mm分钟的格式，如130分钟，是2小时10分钟
                ValueType = "S";
                // Exactly one argument is expected, and any other count gives an empty string.
                string[] ValueStrs = Params.Split(',');
                if (ValueStrs.Length > 0)
                {
                    if (ValueStrs.Length == 1)
                    {
                        int TotalMinutes = 0;
                        try
                        {
                            // A non-integer argument leaves TotalMinutes at 0. The code below then
                            // builds an empty string from it.
                            TotalMinutes = Convert.ToInt32(ValueStrs[0].Trim());
                        }
                        catch
                        {
                            Value = "";
                        }
                        // Integer division and remainder split the total. 130 gives 2 and 10,
                        // producing 2小时10分钟. A zero part is left out, so 120 gives 2小时 alone and 0
                        // gives an empty string.
                        int Hours = TotalMinutes / 60;
                        int Minutes = TotalMinutes % 60;
                        string HoursStr = (Hours != 0) ? Convert.ToString(Hours) + "小时" : "";
                        string MinutesStr = (Minutes != 0) ? Convert.ToString(Minutes) + "分钟" : "";
                        Value = HoursStr + MinutesStr;
                    }
                    else
                        Value = "";
                }
                else
                    Value = "";
                #endregion
            }
            else if (Name.ToUpper() == "FORMATHHMMTOMINUTE")
            {
                #region 格式化XX小时XX分钟为分钟
                ValueType = "S";
                // Exactly one argument is expected, and any other count gives an empty string.
                string[] ValueStrs = Params.Split(',');
                if (ValueStrs.Length > 0)
                {
                    if (ValueStrs.Length == 1)
                    {
                        string Date = ValueStrs[0].Trim();
                        bool HaveHH = false;
                        bool HaveMM = false;
                        try
                        {
                            #region 格式化
                            // The markers 小时 (hours) and 分钟 (minutes) decide which parts are read.
                            // Text with neither marker assigns nothing, so Value keeps whatever
                            // the caller passed in.
                            if (Date.IndexOf("小时") >= 0)
                            {
                                HaveHH = true;
                            }
                            if (Date.IndexOf("分钟") >= 0)
                            {
                                HaveMM = true;
                            }
                            if (HaveHH && !HaveMM)
                            {
                                // With hours only, the text before the marker is multiplied by 60,
                                // so 3小时 gives 180.
                                string DateHH = Date.Substring(0, Date.IndexOf("小时"));
                                Value = Convert.ToString(CMISproConvert.StrToInt(DateHH) * 60);
                            }
                            else if (!HaveHH && HaveMM)
                            {
                                // With minutes only, the text before the marker is returned as it
                                // is, without integer conversion, so 45分钟 gives 45.
                                string DateMM = Date.Substring(0, Date.IndexOf("分钟"));
                                Value = DateMM;
                            }
                            else if (HaveHH && HaveMM)
                            {
                                // With both markers, the hour prefix and its marker are removed
                                // and the minutes are read from what remains, so 2小时10分钟 gives
                                // 2*60+10 = 130.
                                string DateHH = Date.Substring(0, Date.IndexOf("小时"));
                                string DateRight = Date.Replace(DateHH + "小时", "");
                                string DateMM = DateRight.Substring(0, DateRight.IndexOf("分钟"));
                                Value = Convert.ToString(CMISproConvert.StrToInt(DateHH) * 60 + CMISproConvert.StrToInt(DateMM));
                            }
                            #endregion
                        }
                        catch
                        {
                            // Any exception while parsing gives an empty string. One example is
                            // 10分钟2小时: the minutes marker comes before the hours marker, the
                            // remaining text is empty, and Substring is called with length -1.
                            Value = "";
                        }
                    }
                    else
                        Value = "";
                }
                else
                    Value = "";
                #endregion
            }
            else if (Name.ToUpper() == "HOURDIFF")
            {
                #region 求小时间隔
                ValueType = "N";
                string[] ValueStrs = Params.Split(',');
                // Any argument count other than two gives 0.
                if (ValueStrs.Length != 2)
                {
                    Value = "0";
                }
                else
                {
                    // TotalHours keeps the fraction, so a 90-minute span gives 1.5, whereas
                    // DATEDIFF keeps whole days only.
                    TimeSpan ts = CMISproConvert.StrToDateTime(ValueStrs[1]) - CMISproConvert.StrToDateTime(ValueStrs[0]);
                    Value = ts.TotalHours.ToString();
                }
                #endregion
            }
            else if (Name.ToUpper() == "MINUTEDIFF")
            {
                #region 求分钟间隔
                ValueType = "N";
                string[] ValueStrs = Params.Split(',');
                if (ValueStrs.Length != 2)
                {
                    Value = "0";
                }
                else
                {
                    // TotalMinutes includes days and fractions, so a span of 1 day 30 seconds
                    // gives 1440.5.
                    TimeSpan ts = CMISproConvert.StrToDateTime(ValueStrs[1]) - CMISproConvert.StrToDateTime(ValueStrs[0]);
                    Value = ts.TotalMinutes.ToString();
                }
                #endregion
            }
            else if (Name.ToUpper() == "EXP")
            {
                #region 求E的N次幂
                ValueType = "N";
                string[] ValueStrs = Params.Split(',');
                // Any argument count other than one gives 0.
                if (ValueStrs.Length != 1)
                {
                    Value = "0";
                }
                else
                {
                    // The base is the constant e, so an argument of 1 gives about 2.718 and 0
                    // gives 1.
                    Value = Math.Pow(2.718281828459045, CMISproConvert.StrToFloat(ValueStrs[0])).ToString();
                }
                #endregion
            }
            else if (Name.ToUpper() == "SORT")
            {
                #region 排序
                // Sort receives the raw argument text unsplit, and its result is tagged numeric,
                // the same as InvertedSort below.
                Value = Sort(Params);
                ValueType = "N";
                #endregion
            }
            else if (Name.ToUpper() == "INVERTEDSORT")
            {
                #region 倒序排序
                Value = InvertedSort(Params);
                ValueType = "N";
                #endregion
            }
            else if (Name.ToUpper() == "GETWFLOGXX")
            {
                // This name is recognized and always returns an empty string, so it never falls
                // through to the module lookup.
                Value = "";
                ValueType = "S";
                return;
            }
            else if (Name.ToUpper() == "GETUSERQM")
            {
                string[] ValueStrs = Params.Split(',');

                // More than one argument gives an empty string.
                if (ValueStrs.Length > 1)
                {
                    ValueType = "S";
                    Value = "";
                    return;
                }

                // The single argument is trimmed. A blank value gives an empty string without
                // calling GetUserQM.
                string V0 = ValueStrs[0].Trim();

                if (V0.Trim() != "")
                {
                    byte[] Bytes = new byte[0];

                    Bytes = GetUserQM(V0);

                    // An empty byte array from GetUserQM gives an empty string.
                    if (Bytes.Length == 0)
                    {
                        ValueType = "S";
                        Value = "";

                        return;
                    }

                    MemoryStream ms = null;
                    // The bytes are wrapped in a memory stream, and GetPhoto turns that stream
                    // into the string value, which is tagged S.
                    ms = new MemoryStream(Bytes);
                    ValueType = "S";
                    Value = GetPhoto(ms);

                    return;
                }
                else
                {
                    ValueType = "S";
                    Value = "";
                    return;
                }
            }
            #endregion
            else
            {
                #region 引用系统明细账明细账模块取值
                // Any name not matched above is looked up as a module name, and GetAMIDByAMNAME
                // returns every matching id.
                List<int> AMIDList = GetAMIDByAMNAME(Name);
                // With no match, the method returns without touching ValueType or Value, so the
                // caller's values stand.
                if (AMIDList.Count == 0)
                {
                    return;
                }
                // A name that matches several modules is refused: the value becomes an error
                // message string, and no module is chosen.
                if (AMIDList.Count > 1)
                {
                    ValueType = "S";
                    Value = "错误：模块名为[" + Name + "]的模块存在多个，不允许计算！";
                    return;
                }
                int FunctionAMID = AMIDList[0];
                // The single id and the raw argument text go to the session's data agent, which
                // computes the value.
                object TempQResult = aSession.DataAgentGetValue(FunctionAMID, Params);
                // A double result is tagged N and a string result S. For any other type the
                // caller's ValueType stays as it was, while Value still becomes the result's
                // ToString text.
                if (TempQResult is double)
                {
                    ValueType = "N";
                }
                else if (TempQResult is string)
                {
                    ValueType = "S";
                }
                Value = TempQResult.ToString();
                #endregion
            }
        }

    }
    #endregion
}
