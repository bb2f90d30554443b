using System;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Inspector reference to an amount of an item scheme, optionally with a fixed GUID.
    /// </summary>
    [Serializable]
    public class ItemReference
    {
        public ItemSchemeSO ItemScheme;
        public string CustomGuid = "";
        [SerializeField] private int _amount = 1;

        public int GetAmount() => _amount;
    }

    /// <summary>
    /// Inspector wrapper of one item reference.
    /// </summary>
    [Serializable]
    public class InspectorItem
    {
        public ItemReference ItemReference;
    }

    /// <summary>
    /// Inspector list of item references.
    /// </summary>
    [Serializable]
    public class InspectorItems
    {
        public ItemReference[] ItemsArray;
    }
}
