/*
 * Builds a date range from a named period relative to Now, moved by 第几 whole periods, where
 * negative values reach into the past. FromString parses the name and returns null if the name is
 * unknown. From时间段枚举 computes Min and Max. 全部 uses DateTime.MinValue and MaxValue, which is
 * exactly what IsAll checks for.
 */
using System;

/// <summary>
/// 表示两个日期之间的时间段，时段是前闭后开的
/// </summary>
public class 时间段
{

    public enum 时间段枚举
    {
        全部 = 0,
        今天 = 1,
        昨天 = 2,
        本月 = 3,
        上月 = 4,
        本周 = 5,
        近日 = 6,
        近一周 = 7,
        本季 = 8,
		本年=9

    }

    public static 时间段 FromString(DateTime Now, string 时间段名称, int 第几)
    {
        时间段.时间段枚举 时间段;
        // The name must match an enum member name. A numeric string such as "3" also parses, here
        // to 本月.
        if (!Enum.TryParse<时间段.时间段枚举>(时间段名称, out 时间段))
        {
            return null;
        }

        return From时间段枚举(Now, 时间段, 第几);

    }

    public static 时间段 From时间段枚举(DateTime Now, 时间段.时间段枚举 时间段, int 第几)
    {
        时间段 l = new 时间段();
        if (时间段 == 时间段枚举.全部)
        {
            l.Min = DateTime.MinValue;
            l.Max = DateTime.MaxValue;
        }
        else
        {
            DateTime l本日 = Now.Date;
            switch (时间段)
            {
                case 时间段枚举.今天:
                    l.Min = l本日.AddDays(第几);
                    l.Max = l.Min.AddDays(1);
                    break;
                case 时间段枚举.昨天:
                    // 昨天 with offset n gives the same day as 今天 with offset n-1.
                    l.Min = l本日.AddDays(第几 - 1);
                    l.Max = l.Min.AddDays(1);
                    break;
                case 时间段枚举.近日:
                    // This keeps the time of day. With Now at 15:30 and 第几 0, the range runs from
                    // yesterday 15:30 to today 15:30.
                    l.Min = Now.AddDays(第几 - 1);
                    l.Max = l.Min.AddDays(1);
                    break;
                case 时间段枚举.本周:
                    // On a Wednesday (DayOfWeek 3) this goes 2 days back; on a Sunday (0) it goes
                    // 6 days back, to the Monday of the same week.
                    DateTime l第一天 = l本日.AddDays(-(((int)(l本日.DayOfWeek) + 6) % 7));
                    l.Min = l第一天.AddDays(第几 * 7);
                    l.Max = l.Min.AddDays(7);
                    break;
                case 时间段枚举.近一周:
                    // With 第几 0, Min is today minus 6 days and Max is tomorrow. That covers the
                    // seven days ending with today.
                    l.Min = l本日.AddDays(第几 * 7 - 6);
                    l.Max = l.Min.AddDays(7);
                    break;
                case 时间段枚举.本月:
                case 时间段枚举.上月:
                case 时间段枚举.本季:
                case 时间段枚举.本年:

                    // On the 17th, this goes back 16 days to the 1st.
                    DateTime l月首日 = l本日.AddDays(1 - l本日.Day);

                    if (时间段 == 时间段枚举.本月 || 时间段 == 时间段枚举.上月)
                    {
                        l.Min = l月首日.AddMonths(第几);
                        if (时间段 == 时间段枚举.上月)
                            l.Min = l.Min.AddMonths(-1);


                        l.Max = l.Min.AddMonths(1);
                    }
                    else if (时间段 == 时间段枚举.本季)
                    {
                        // For August, (8-1)%3 is 1, so this goes back one month to July 1.
                        DateTime l季首月 = l月首日.AddMonths(-((l本日.Month - 1) % 3));
                        l.Min = l季首月.AddMonths(第几 * 3);
                        l.Max = l.Min.AddMonths(3);
                    }
					else if (时间段 == 时间段枚举.本年)
					{
						// Goes back Month-1 months to January 1.
						DateTime l年首月 = l月首日.AddMonths(1-l月首日.Month);
						l.Min =l年首月.AddYears(第几);
						l.Max = l.Min.AddYears(1);
					}
                    break;
            }
            
        }
        return l;
    }

	public bool IsAll
	{
		get
		{
			return Min == DateTime.MinValue && Max == DateTime.MaxValue;
		}
	}

    public DateTime Min, Max;
}
