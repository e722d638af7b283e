/// <summary>
/// Returns cached interned strings for 0–99 so frequent number-to-text calls avoid new allocations.
/// GetTimeIntern pads to two digits (7 gives "07"), while GetNumIntern does not (7 gives "7", 42
/// gives "42"). Values outside 0–99 fall back to ToString and allocate on each call.
/// </summary>
public static class ConstStringTable
{
    static string[] secDict;
    static string[] tenDict;
    static ConstStringTable()
    {
        secDict = new string[100];
        tenDict = new string[10];

        for (int i = 0; i < 100; i++) secDict[i] = string.Intern(i.ToString("00"));

        for (int i = 0; i < 10; i++) tenDict[i] = string.Intern(i.ToString());
    }

    public static string GetTimeIntern(int time)
    {
        if (time >= 0 && time <= 99)
            return secDict[time];
        else
            return time.ToString();
    }

    public static string GetNumIntern(int num)
    {
        if (num < 0 || num > 99)
            return num.ToString();

        return num < 10 ? tenDict[num] : secDict[num];
    }
}
