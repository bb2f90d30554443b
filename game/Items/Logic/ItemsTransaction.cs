using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Logic
{
    /// <summary>
    /// Gathers items into stacks before they are handed over together (e.g. into a pouch).
    /// </summary>
    public class ItemsTransaction : IDisposable
    {
        private readonly ISceneContainer _scene;
        private readonly List<ItemStack> _itemsStacks = new List<ItemStack>();

        public IReadOnlyList<ItemStack> ItemsStacks => _itemsStacks;

        public ItemsTransaction(ISceneContainer p_scene)
        {
            _scene = p_scene;
        }

        /// <summary>
        /// A stackable item joins the stack of the same ID; anything else gets its own stack.
        /// </summary>
        public void Add(Item p_item, int p_amount = 1)
        {
            if (p_item.CanBeStacked)
            {
                foreach (ItemStack l_stack in _itemsStacks)
                {
                    if (l_stack.Item.ID == p_item.ID)
                    {
                        l_stack.Amount += p_amount;
                        return;
                    }
                }
            }

            _itemsStacks.Add(new ItemStack(_scene, p_item, p_amount));
        }

        public void Dispose()
        {
            _itemsStacks.Clear();
        }
    }
}
