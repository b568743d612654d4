/*
 * Counts kept per type. ValueTotal sums every count, returns 0 when the dictionary is empty, and
 * wraps on int overflow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClassCountDictionary : Dictionary<Type,int>
{
    public int ValueTotal()
    {
        int total = 0;
        foreach (int i in Values)
        {
            total += i;
        }
        return total;
    }
}
