namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Extra behaviour attached to an item stack (e.g. perishing).
    /// </summary>
    public interface IItemStackAddonController
    {
        /// <summary>
        /// Called on the receiving stack's addons before p_incoming is merged into it.
        /// </summary>
        void OnStackMerge(ItemStack p_incoming);
        void OnDestroy();
    }
}
