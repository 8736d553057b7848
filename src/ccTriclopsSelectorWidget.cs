/*
 * Shows a row of triclops choices, each with a view and an energy bar. When a button handler or
 * Select picks an index, only that view is marked selected, and SelectionChanged is raised with
 * that triclops's data.
 */
using UnityEngine;

using System;

public class ccTriclopsSelectorWidget : MonoBehaviour
{
    public event Action<ccTriclopsData> SelectionChanged;

    public ccTriclopsViewWidget[] TriclopsViews;
    public ccProgressBar[] TriclopsEnergy;
    private ccTriclopsData[] _triclopsData;

    /// <summary>
    /// Both data and TriclopsEnergy need at least as many entries as TriclopsViews, or the indexing
    /// below throws.
    /// </summary>
    public void Set(ccTriclopsData[] data, ccCountries country)
    {
        _triclopsData = data;

        for(var i=0; i<TriclopsViews.Length; i++)
        {
            TriclopsViews[i].Set(_triclopsData[i], country);
            TriclopsEnergy[i].BaseValue = _triclopsData[i].Energy;
        }
    }

    public void HandleTriclops_1()
    {
        onSelectionChanged(0);
    }

    public void HandleTriclops_2()
    {
        onSelectionChanged(1);
    }

    public void HandleTriclops_3()
    {
        onSelectionChanged(2);
    }

    public void Select(int index)
    {
        onSelectionChanged(index);
    }

    private void onSelectionChanged(int index)
    {
        for(var i=0; i<TriclopsViews.Length; i++)
        {
            TriclopsViews[i].IsSelected = (i == index);
        }

        SelectionChanged.Raise(_triclopsData[index]);
    }
}
