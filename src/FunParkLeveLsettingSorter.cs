/*
 * Orders fun-park level settings by numericId, from lowest to highest, for use as an IComparer in
 * sorting.
 */
using System;
using System.Collections.Generic;

public class FunParkLeveLsettingSorter : IComparer<FunParkLevelSetting>
{
    public int Compare(FunParkLevelSetting x, FunParkLevelSetting y)
    {
        return x.numericId.CompareTo(y.numericId);
    }
}
