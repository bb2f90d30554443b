namespace ElleLia.VF.UI.Presentation
{
    /// <summary>
    /// Sounds of the amount box; any of them may be null.
    /// </summary>
    public class AmountBoxAudioData
    {
        public readonly AK.Wwise.Event ChangeValue;
        public readonly AK.Wwise.Event Select;
        public readonly AK.Wwise.Event Cancel;
        public readonly AK.Wwise.Event Confirm;

        public AmountBoxAudioData(AK.Wwise.Event p_changeValue, AK.Wwise.Event p_select, AK.Wwise.Event p_cancel, AK.Wwise.Event p_confirm)
        {
            ChangeValue = p_changeValue;
            Select = p_select;
            Cancel = p_cancel;
            Confirm = p_confirm;
        }
    }
}
