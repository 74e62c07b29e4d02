/*
 * Holds one sequenced entry as plain get/set properties and orders such entries by numeric
 * Sequence, breaking ties by ItemId. Sorting with the comparer gives a fixed order even when
 * entries share a sequence value.
 */
using System;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
public class SequencedItem
{
    private string _ItemId;
    private double _Sequence;
    private string _Kind;
    private string _TargetItemId;
    private string _TYZZYZID;
    private string _Mode;
    private string _Count;

    public string ItemId
    {
        get { return _ItemId; }
        set { _ItemId=value; }
    }

    public double Sequence
    {
        get { return _Sequence; }
        set { _Sequence=value; }
    }

    public string Kind
    {
        get { return _Kind; }
        set { _Kind=value; }
    }

    public string TargetItemId
    {
        get { return _TargetItemId; }
        set { _TargetItemId=value; }
    }

    public string TYZZYZID
    {
        get { return _TYZZYZID; }
        set { _TYZZYZID=value; }
    }

    public string Mode
    {
        get { return _Mode; }
        set { _Mode=value; }
    }

    public string Count
    {
        get { return _Count; }
        set { _Count=value; }
    }
}

public class BJFLYZXXComparer:IComparer<SequencedItem>
{
    public int Compare(SequencedItem x,SequencedItem y)
    {
        // Ties need exactly equal doubles and then fall to string comparison, so ids "A7" and
        // "A10" at sequence 2.0 put "A10" first. A null ItemId on x throws here.
        if(x.Sequence==y.Sequence)
            return x.ItemId.CompareTo(y.ItemId);
        else
            return x.Sequence.CompareTo(y.Sequence);
    }
}
}
