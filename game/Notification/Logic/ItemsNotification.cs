using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// Notification about an amount of an item, e.g. "Picked up Apple x3".
    /// </summary>
    public class ItemsNotification : Notification
    {
        private readonly Item _item;
        private readonly int _amount;

        public override string Text => $"{Message} {_item.Name} x{_amount}";

        public ItemsNotification(string p_message, Item p_item, int p_amount) : base(p_message, p_item.Icon)
        {
            _item = p_item;
            _amount = p_amount;
        }
    }
}
