// Stand-in for the localization package's LocalizeStringEvent: a component holding a LocalizedString.
namespace UnityEngine.Localization.Components
{
    /// <summary>
    /// Component that holds the string a UI text shows.
    /// </summary>
    public class LocalizeStringEvent : MonoBehaviour
    {
        [SerializeField] private LocalizedString _stringReference;

        public LocalizedString StringReference
        {
            get => _stringReference;
            set => _stringReference = value;
        }
    }
}
