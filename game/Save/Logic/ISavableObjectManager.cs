using ElleLia.Core.Save.Logic;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// Object manager whose state goes into the save file, in its own register.
    /// </summary>
    public interface ISavableObjectManager
    {
        /// <summary>
        /// Key (and register definition GUID) of the manager's register within its object.
        /// </summary>
        string SaveRegisterID { get; }
        bool CanSaveObject { get; }
        void Save(ISaveRegisterController p_register);
        void Load(ILoadRegisterController p_register);
    }
}
