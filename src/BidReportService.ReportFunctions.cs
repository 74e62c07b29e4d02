/*
 * Evaluates a report function by name and writes a type code ("N" for numeric, "S" for string) and
 * a text result into the two ref parameters. The name is compared case-insensitively against a
 * fixed set of built-ins, and Params is a comma-separated argument string that each branch splits
 * for itself. The built-ins are session value lookups, date and time arithmetic, conversion
 * between minutes and hour/minute text, an exponent, the Sort and InvertedSort helpers, and a
 * lookup that passes GetUserQM bytes through GetPhoto. Any other name is looked up as a module
 * name, and the module's value is read through the session. A name with no matching module returns
 * with both ref values untouched.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Xsl;
using System.Data.SqlClient;
using System.Collections.Generic;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL.UserControlClass;
using BraraRia.N_CONTROL;
using System.Windows.Forms;
using Newtonsoft.Json;
using BraraRia;
namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BOBase
    {
        #region 函数库
        /*
          * 函数库包括以下相关函数
          * ReportOnUnknownFunction：根据函数名称自动判断运算
          */

        private void ReportOnUnknownFunction(string Name, string Params, ref string ValueType, ref string Value)
        //处理函数的调用
        {
            // The current session is fetched once up front because the GETN, GETS and module
            // fallback branches all read from it.
            CMISproSession Session = CMISproSessionManager.GetCurrentSession();
            // Every branch compares Name.ToUpper(), so "getn", "GetN" and "GETN" all select the
            // same branch; Name must not be null.
            if (Name.ToUpper() == "GETN")
            {
                ValueType = "N";
                string[] sArray = Params.Split(',');
                if (sArray.Length > 0)
                {
                    // With one argument the whole argument is the integer key, and an empty string
                    // is passed as the second argument.
                    if (sArray.Length == 1)
                    {
                        Value = Session.GetN(CMISproConvert.StrToInt(sArray[0]), "").ToString();
                    }
                    else
                    {
                        // Only the text before the first comma is parsed as the key, and
                        // everything after that comma is passed on unsplit, so "3,a,b" becomes
                        // GetN(3, "a,b") with the inner comma kept.
                        Value = Session.GetN(CMISproConvert.StrToInt(sArray[0]), Params.Substring(Params.IndexOf(',') + 1)).ToString();
                    }
                }
                else
                {
                    Value = Session.GetN(0, Params).ToString();
                }
            }
            else if (Name.ToUpper() == "GETS")
            {
                ValueType = "S";
                string[] sArray = Params.Split(',');
                if (sArray.Length > 0)
                {
                    if (sArray.Length == 1)
                    {
                        // Same argument handling as GETN, but the session's string value is
                        // returned as is and typed "S".
                        Value = Session.GetS(CMISproConvert.StrToInt(sArray[0]), "");
                    }
                    else
                    {
                        // As with GETN, "3,a,b" becomes GetS(3, "a,b"), so only the first comma
                        // separates the key.
                        Value = Session.GetS(CMISproConvert.StrToInt(sArray[0]), Params.Substring(Params.IndexOf(',') + 1));
                    }
                }
                else
                {
                    Value = Session.GetS(0, Params);
                }
            }
            else if (Name.ToUpper() == "DATEDIFF")//计算天数
            {
                ValueType = "N";
                string[] sArray = Params.Split(',');
                // Exactly two arguments (start, end) are required; any other count yields "0"
                // rather than an error.
                if (sArray.Length == 2)
                {
                    // The result is end minus start in whole days, because TimeSpan.Days drops the
                    // fractional part; from 10:00 on one day to 09:00 two days later gives 1, and
                    // swapping the arguments gives -1.
                    TimeSpan TaskDelay = CMISproConvert.StrToDateTime(sArray[1]) - CMISproConvert.StrToDateTime(sArray[0]);
                    Value = TaskDelay.Days.ToString();
                }
                else
                {
                    Value = "0";
                }
            }
            else if (Name.ToUpper() == "DATEADD")//日期计算 返回日期
            {
                ValueType = "S";
                string[] sArray = Params.Split(',');
                // Arguments are unit, amount and base date in that order; any other count yields
                // an empty string.
                if (sArray.Length == 3)//天数，日期
                {
                    // The unit is uppercased but not trimmed, so " DAY" with a leading space falls
                    // to the default branch and returns "".
                    string daystype = sArray[0].ToUpper();//类型
                    int datatime = CMISproConvert.StrToInt(sArray[1]);//时间
                    string datetype = "";
                    // A trimmed base value of at most 10 characters is treated as date-only, and
                    // day-or-larger units then keep that short format; HOUR, MINUTE and SECOND
                    // always output the full date-time format regardless.
                    if (sArray[2].Trim().Length <= 10) //职能部门的的截至日期的格式为yyyy-mm-dd
                    {
                        datetype = "Date";
                    }
                    else           //报建的截至日期的格式为yyyy-mm-dd hh:mm:ss
                    {
                        datetype = "Time";
                    }
                    // The amount is an integer from StrToInt, so fractional amounts cannot be
                    // expressed; a negative amount moves the date backwards.
                    DateTime enddate = CMISproConvert.StrToDateTime((sArray[2]));//时间
                    switch (daystype)
                    {
                        case "HOUR":
                            Value = enddate.AddHours(datatime).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "MINUTE":
                            Value = enddate.AddMinutes(datatime).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "SECOND":
                            Value = enddate.AddSeconds(datatime).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "DAY":
                            if (datetype == "Time")
                            {
                                Value = enddate.AddDays(datatime).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                Value = enddate.AddDays(datatime).ToString("yyyy-MM-dd");
                            }
                            break;
                        case "WEEK":
                            if (datetype == "Time")
                            {
                                // A week is seven days, so an amount of 2 adds 14 days.
                                Value = enddate.AddDays(datatime * 7).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                Value = enddate.AddDays(datatime * 7).ToString("yyyy-MM-dd");
                            }
                            break;
                        case "MONTH":
                            if (datetype == "Time")
                            {
                                // AddMonths keeps the day of month where possible and otherwise
                                // clamps to the month's last day, so the 31st plus one month lands
                                // on the last day of a shorter month.
                                Value = enddate.AddMonths(datatime).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                Value = enddate.AddMonths(datatime).ToString("yyyy-MM-dd");
                            }
                            break;
                        case "QUARTER":
                            if (datetype == "Time")
                            {
                                // A quarter is three months, so the same day-of-month clamping as
                                // MONTH applies.
                                Value = enddate.AddMonths(datatime * 3).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                Value = enddate.AddMonths(datatime * 3).ToString("yyyy-MM-dd");
                            }
                            break;
                        case "YEAR":
                            if (datetype == "Time")
                            {
                                Value = enddate.AddYears(datatime).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                Value = enddate.AddYears(datatime).ToString("yyyy-MM-dd");
                            }
                            break;
                        default:
                            // An unrecognised unit gives an empty string typed "S".
                            Value = "";
                            break;
                    }
                }
                else
                {
                    Value = "";
                }
            }
            else if (Name.ToUpper() == "ADDTIME") //时间相加 HH:MI+HH:MI
            {
                ValueType = "S";
                string[] sArray = Params.Split(',');
                // Both arguments are "H:MM" style values; each must contain a colon, otherwise
                // GetValue(1) throws because the split has only one element.
                if (sArray.Length == 2)//时间，日期
                {
                    string time1HH = sArray[0].Trim().Split(':').GetValue(0).ToString().Trim();
                    string time1MI = sArray[0].Trim().Split(':').GetValue(1).ToString().Trim();
                    string time2HH = sArray[1].Trim().Split(':').GetValue(0).ToString().Trim();
                    string time2MI = sArray[1].Trim().Split(':').GetValue(1).ToString().Trim();
                    // Minutes are summed and wrapped into 0–59 here, and the overflow is carried
                    // into the hours below.
                    int hMinute = (CMISproConvert.StrToInt(time1MI) + CMISproConvert.StrToInt(time2MI)) % 60;
                    // The division is integer division, so the carry is the whole number of hours
                    // in the minute sum; "1:45,2:30" sums to 75 minutes, which gives 15 minutes
                    // and a carry of 1.
                    int hhour = Convert.ToInt32(Math.Floor(Convert.ToDouble((CMISproConvert.StrToInt(time1MI) + CMISproConvert.StrToInt(time2MI)) / 60)));//分钟为60的整
                    // Hours are added without wrapping at 24, so "23:30,1:40" gives "25:10";
                    // minutes are zero-padded to two digits but hours are not.
                    Value = Convert.ToString(CMISproConvert.StrToInt(time1HH) + CMISproConvert.StrToInt(time2HH) + hhour) + ":" + hMinute.ToString().PadLeft(2, '0');//时间
                }
                else
                {
                    Value = "";
                }
            }
            else if (Name.ToUpper() == "TIMEDIFF") //计算时间差 HH:MI+HH:MI
            {
                ValueType = "S";
                string[] sArray = Params.Split(',');
                // Arguments are start, end and an output format (HH, MI, SS, HH:MI:SS, HH:MI or
                // MI:SS); any other argument count yields "".
                if (sArray.Length == 3)//开始时间，结束时间，大小类型
                {
                    bool ifo = false;
                    string _fTime = sArray[0].Trim();
                    string _tTime = sArray[1].Trim();
                    // "24:00" is replaced by "23:59" before parsing, and ifo records this so that
                    // every output format below can add the missing minute back.
                    if (_tTime.Trim().Equals("24:00"))
                    {
                        ifo = true;
                        _tTime = "23:59";
                    }

                    string JoinType = sArray[2].Trim();
                    // fu marks a negative span; the outputs below format absolute component values
                    // and prepend "-" when it is set.
                    bool fu = false;

                    TimeSpan cuTime;//时间差
                    // A trimmed start longer than five characters is treated as a full date-time,
                    // and then an end earlier than the start gives a negative span with fu set.
                    if (_fTime.Trim().Length > 5)//有日期
                    {
                        cuTime = CMISproConvert.StrToDateTime(_tTime) - CMISproConvert.StrToDateTime(_fTime);//天数差             
                        if (CMISproConvert.StrToDateTime(_tTime) < CMISproConvert.StrToDateTime(_fTime))
                        {
                            fu = true;
                        }
                    }
                    else//只有时分
                    {
                        // For plain HH:MM values an end earlier than the start is taken as the
                        // next day by adding 24 hours, so this path never sets fu;
                        // "22:00,01:30,HH:MI" gives "03:30".
                        if (CMISproConvert.StrToDateTime(_tTime) < CMISproConvert.StrToDateTime(_fTime))
                        {
                            DateTime curenttime = CMISproConvert.StrToDateTime(_tTime);//当前的时间
                            cuTime = curenttime.AddHours(24) - CMISproConvert.StrToDateTime(_fTime);
                        }
                        else
                        {
                            cuTime = CMISproConvert.StrToDateTime(_tTime) - CMISproConvert.StrToDateTime(_fTime);//天数差
                        }
                    }



                    // Whole days in a dated difference are counted in the HH, MI and SS outputs
                    // only; the other formats use just the Hours, Minutes and Seconds components.
                    switch (JoinType)
                    {
                        // There is no default case, so an unrecognised format leaves Value as it
                        // was passed in.
                        case "HH":
                            if (!ifo)
                            {
                                // Total whole hours include days for dated inputs; leftover
                                // minutes are dropped, so a span of 2:50 gives "2".
                                Value = Convert.ToString(Math.Abs(cuTime.Days * 24 + cuTime.Hours));//时间差
                                if (fu)
                                {
                                    Value = "-" + Value;
                                }
                            }
                            else
                            {
                                // In the 24:00 case the restored minute can complete an hour:
                                // "08:00,24:00,HH" parses as a 15:59 span, 59 + 1 reaches 60, and
                                // the result is "16".
                                if ((System.Math.Abs(cuTime.Minutes) + 1) >= 60)
                                {
                                    Value = Convert.ToString(Math.Abs(cuTime.Days * 24 + cuTime.Hours) + 1);
                                    if (fu)
                                    {
                                        Value = "-" + Value;
                                    }
                                }
                                else
                                {
                                    Value = Convert.ToString(Math.Abs(cuTime.Days * 24 + cuTime.Hours));
                                    if (fu)
                                    {
                                        Value = "-" + Value;
                                    }
                                }
                            }
                            break;
                        case "MI":
                            if (!ifo)
                            {
                                // Total minutes are days and hours times 60 plus the minute
                                // component; seconds are dropped.
                                Value = Convert.ToString((Math.Abs(cuTime.Days * 24 + cuTime.Hours) * 60) + Math.Abs(cuTime.Minutes));//时间差
                                if (fu)
                                {
                                    Value = "-" + Value;
                                }
                            }
                            else
                            {
                                // The restored minute is simply added, so "08:00,24:00,MI" gives
                                // 15 * 60 + 59 + 1 = 960.
                                Value = Convert.ToString((Math.Abs(cuTime.Days * 24 + cuTime.Hours) * 60) + Math.Abs(cuTime.Minutes) + 1);//时间差
                                if (fu)
                                {
                                    Value = "-" + Value;
                                }
                            }

                            break;
                        case "SS":
                            if (!ifo)
                            {
                                Value = Convert.ToString((Math.Abs(cuTime.Days * 24 + cuTime.Hours) * 60 + Math.Abs(cuTime.Minutes)) * 60 + Math.Abs(cuTime.Seconds));//时间差
                                if (fu)
                                {
                                    Value = "-" + Value;
                                }
                            }
                            else
                            {
                                // The restored minute is added before the multiplication by 60, so
                                // it contributes 60 seconds.
                                Value = Convert.ToString((Math.Abs(cuTime.Days * 24 + cuTime.Hours) * 60 + (Math.Abs(cuTime.Minutes) + 1)) * 60 + Math.Abs(cuTime.Seconds));//时间差
                                if (fu)
                                {
                                    Value = "-" + Value;
                                }
                            }
                            break;
                        case "HH:MI:SS":
                            if (!ifo)
                            {
                                // Only the Hours, Minutes and Seconds components are used, each
                                // zero-padded to two digits, so a dated span of one day and two
                                // hours shows as "02:00:00".
                                Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0');
                            }
                            else
                            {
                                // The minute carry applies only when the minute component is 59;
                                // the minutes then become 59 - 59 = 0 and the hour is incremented,
                                // so "08:00,24:00,HH:MI:SS" gives "16:00:00".
                                if ((System.Math.Abs(cuTime.Minutes) + 1) >= 60)
                                {
                                    Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0');
                                }
                                else
                                {
                                    Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0');
                                }
                            }

                            break;
                        case "HH:MI":
                            if (!ifo)
                            {
                                Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes)).PadLeft(2, '0');
                            }
                            else
                            {
                                if ((System.Math.Abs(cuTime.Minutes) + 1) >= 60)
                                {
                                    // The incremented hour is not wrapped, so "00:00,24:00,HH:MI"
                                    // (a 23:59 span) gives "24:00".
                                    Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) - 59).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Hours) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) - 59).PadLeft(2, '0');
                                }
                                else
                                {
                                    Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) + 1).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Hours)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Minutes) + 1).PadLeft(2, '0');
                                }
                            }
                            break;
                        case "MI:SS":
                            if (!ifo)
                            {
                                Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Minutes)).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0');
                            }
                            else
                            {
                                if ((System.Math.Abs(cuTime.Minutes) + 1) >= 60)
                                {
                                    // Hours are not shown in this format, so a carried minute
                                    // resets the minutes to "00" and the carried hour does not
                                    // appear anywhere in the result.
                                    Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Minutes) - 59).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0');
                                }
                                else
                                {
                                    Value = fu == true ? "-" + Convert.ToString(Math.Abs(cuTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0') : Convert.ToString(Math.Abs(cuTime.Minutes) + 1).PadLeft(2, '0') + ":" + Convert.ToString(Math.Abs(cuTime.Seconds)).PadLeft(2, '0');
                                }
                            }

                            break;
                    }

                }
                else
                {
                    Value = "";
                }
            }
            else if (Name.ToUpper() == "FORMATMINUTETOHHMM")
            {
                ValueType = "S";
                string[] sArray = Params.Split(',');
                // Exactly one argument is expected, an integer count of minutes; extra arguments
                // give "".
                if (sArray.Length > 0)
                {
                    if (sArray.Length == 1)
                    {
                        int value = 0;
                        // A value that is not an integer sets Value to "" in the catch, but
                        // execution continues with value still 0, so both parts are empty and the
                        // final result is "" as well.
                        try
                        {
                            value = Convert.ToInt32(sArray[0].Trim());
                        }
                        catch
                        {
                            Value = "";
                        }
                        int hh = value / 60;
                        int mm = value % 60;
                        // A zero hour or minute part is omitted: 135 gives "2小时15分钟", 120 gives
                        // "2小时" and 0 gives an empty string.
                        string aResult = (hh == 0 ? "" : Convert.ToString(hh) + "小时") +
                            (mm == 0 ? "" : Convert.ToString(mm) + "分钟");
                        Value = aResult;
                    }
                    else
                    {
                        Value = "";
                    }
                }
                else
                {
                    Value = "";
                }
            }
            else if (Name.ToUpper() == "FORMATHHMMTOMINUTE")
            {
                ValueType = "S";
                string[] sArray = Params.Split(',');
                if (sArray.Length > 0)
                {
                    if (sArray.Length == 1)
                    {
                        // This is the reverse of FORMATMINUTETOHHMM; the markers found in the text
                        // decide which of the three parsing branches runs, and text with neither
                        // marker leaves Value unchanged.
                        string value = sArray[0].Trim();
                        bool hasH = false;
                        bool hasM = false;
                        try
                        {
                            if (value.IndexOf("小时") >= 0)
                            {
                                hasH = true;
                            }
                            if (value.IndexOf("分钟") >= 0)
                            {
                                hasM = true;
                            }
                            if (hasH && !hasM)
                            {
                                string hh = value.Substring(0, value.IndexOf("小时"));
                                // Hours only: "3小时" yields 180.
                                Value = Convert.ToString(CMISproConvert.StrToInt(hh) * 60);
                            }
                            else if (!hasH && hasM)
                            {
                                string mm = value.Substring(0, value.IndexOf("分钟"));
                                // Minutes only: the text before the marker is returned without
                                // numeric conversion, so "15分钟" yields "15".
                                Value = mm;
                            }
                            else if (hasH && hasM)
                            {
                                string hh = value.Substring(0, value.IndexOf("小时"));
                                // The hour text and its marker are removed so that the minute text
                                // can be cut from the remainder: "2小时15分钟" leaves "15分钟", and the
                                // result is 2 * 60 + 15 = 135.
                                string remainStr = value.Replace(hh + "小时", "");
                                string mm = remainStr.Substring(0, remainStr.IndexOf("分钟"));
                                Value = Convert.ToString(CMISproConvert.StrToInt(hh) * 60 + CMISproConvert.StrToInt(mm));
                            }
                        }
                        catch
                        {
                            // Substring calls throw when the markers appear in an unexpected order
                            // (for example the minute marker before the hour marker), and the
                            // result is then "".
                            Value = "";
                        }
                    }
                    else
                    {
                        Value = "";
                    }
                }
                else
                {
                    Value = "";
                }
            }
            else if (Name.ToUpper() == "HOURDIFF")//计算时间的小时差
            {
                ValueType = "N";
                string[] sArray = Params.Split(',');
                if (sArray.Length == 2)
                {
                    TimeSpan TaskDelay = CMISproConvert.StrToDateTime(sArray[1]) - CMISproConvert.StrToDateTime(sArray[0]);
                    // TotalHours keeps fractions, so a 90-minute difference gives "1.5"; the sign
                    // follows end minus start.
                    Value = TaskDelay.TotalHours.ToString();
                }
                else
                {
                    Value = "0";
                }
            }
            else if (Name.ToUpper() == "MINUTEDIFF")//计算日期的分钟差
            {
                ValueType = "N";
                string[] sArray = Params.Split(',');
                if (sArray.Length == 2)
                {
                    TimeSpan TaskDelay = CMISproConvert.StrToDateTime(sArray[1]) - CMISproConvert.StrToDateTime(sArray[0]);
                    // TotalMinutes is fractional too, so a 30-second difference gives "0.5".
                    Value = TaskDelay.TotalMinutes.ToString();
                }
                else
                {
                    Value = "0";
                }
            }

            else if (Name.ToUpper() == "EXP")//e为底数的数学函数
            {
                ValueType = "N";
                string[] sArray = Params.Split(',');
                // Exactly one argument is required; otherwise the result is "0".
                if (sArray.Length != 1)
                {
                    Value = "0";
                }
                else
                {
                    // The result is e raised to the parsed value, so "1" gives about 2.718 and "0"
                    // gives "1".
                    Value = Math.Pow(Math.E, CMISproConvert.StrToFloat(sArray[0])).ToString();//Exp函数
                }
            }
            else if (Name.ToUpper() == "SORT")//升序
            {
                // The whole Params string is passed to Sort unsplit, and the result is typed
                // numeric whatever it contains.
                Value = Sort(Params);
                ValueType = "N";
            }
            else if (Name.ToUpper() == "INVERTEDSORT")//降序
            {
                // As with SORT, the raw Params string goes to InvertedSort unsplit and the result
                // is typed numeric.
                Value = InvertedSort(Params);
                ValueType = "N";
            }
            else if (Name.ToUpper() == "GETWFLOGXX")
            {
                // This name ignores its parameters and always yields an empty string.
                Value = "";
                ValueType = "S";
            }
            else if (Name.ToUpper() == "GETUSERQM")//获取上传人的签名
            {
                string[] sArray = Params.Split(',');
                // Exactly one non-blank argument is required; any other input gives an empty
                // string typed "S".
                if (sArray.Length != 1)
                {
                    ValueType = "S";
                    Value = "";
                }
                else
                {
                    string a_Uploadname = sArray[0].Trim();
                    if (a_Uploadname.Trim() != "")
                    {
                        byte[] _imgByte = new byte[0];
                        // An empty byte array from GetUserQM is treated as "nothing found" and
                        // gives an empty string.
                        _imgByte = GetUserQM(a_Uploadname);
                        if (_imgByte.Length == 0)
                        {
                            ValueType = "S";
                            Value = "";
                        }
                        else
                        {

                            MemoryStream stream = null;
                            // The bytes are wrapped in a MemoryStream so that GetPhoto can read
                            // them as a stream, and its string result becomes the value.
                            stream = new MemoryStream(_imgByte);

                            ValueType = "S";
                            Value = GetPhoto(stream);
                        }

                    }
                    else
                    {
                        ValueType = "S";
                        Value = "";
                    }
                }
            }
            else
            {
                // The fallback uses Name in its original case, not the uppercased form, when
                // looking up module ids.
                List<int> aListAMID = GetAMIDByAMNAME(Name);//模块自己的读取方式获得数量
                if (aListAMID.Count == 0)//基类对此也没有定义，就是未定义的函数
                {
                    // With no matching module, both ref parameters keep the values the caller
                    // passed in.
                    return;
                }
                else
                {
                    if (aListAMID.Count > 1)
                    {
                        // A name that matches more than one module is not evaluated; an error
                        // message is returned as the string value instead.
                        ValueType = "S";
                        Value = "错误：模块名为[" + Name + "]的模块存在多个，不允许计算！";
                        return;
                    }

                    int aAMID = aListAMID[0];
                    // The raw Params string is forwarded unsplit to the module's data agent.
                    Object retObj = Session.DataAgentGetValue(aAMID, Params);
                    // Only double is typed "N" and only string is typed "S"; any other return
                    // type, such as int or decimal, leaves ValueType as the caller passed it.
                    if (retObj is double)
                    {
                        ValueType = "N";
                    }
                    else if (retObj is string)
                    {
                        ValueType = "S";
                    }
                    Value = retObj.ToString();
                }


            }


        }
        #endregion
    }
}
