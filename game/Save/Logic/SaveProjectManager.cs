/*
 * Serializes the scene into one JSON object. Under "objects", each object's GUID maps to its
 * savable managers' registers, keyed by register ID. Under "effects" sits the effects manager's
 * register, when the scene has one. Saving builds the whole tree before a single file write.
 * Loading parses that file, hands each register it finds to the matching manager, then loads the
 * effects register, clears IsLoadingGame and raises OnPostGameplayLoad.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Effects.Logic;
using ElleLia.Core.Save.Logic;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// Saves into one JSON file: the registers of every savable manager of each scene object (keyed
    /// by object GUID, then register ID) and the scene's effects.
    /// </summary>
    public class SaveProjectManager : LogicManager<IProjectContainer>, ISaveProjectManager
    {
        private const string OBJECTS_KEY = "objects";
        private const string EFFECTS_KEY = "effects";
        /// <summary>
        /// Register ID given to the scene's effects register, which is stored beside the objects
        /// rather than under one of them.
        /// </summary>
        private const string EFFECTS_REGISTER_ID = "7c1f3e52-0d4b-4a8e-9a51-3b2f6e8d9c10";

        public bool IsLoadingGame { get; private set; }

        public event Action OnPostGameplayLoad;

        public SaveProjectManager(IProjectContainer p_container) : base(p_container)
        {
        }

        public void InitializeElement()
        {
        }

        public void SaveGame(string p_path)
        {
            JsonObject l_objects = new JsonObject();
            foreach (IObjectContainer l_object in Container.Scene.Objects)
            {
                JsonObject l_registers = new JsonObject();
                foreach (ISavableObjectManager l_savable in l_object.GetElements<ISavableObjectManager>())
                {
                    // Managers that refuse saving get no entry, so on load they keep whatever
                    // state they already have.
                    if (!l_savable.CanSaveObject)
                    {
                        continue;
                    }

                    SaveRegister l_register = new SaveRegister(l_savable.SaveRegisterID);
                    l_savable.Save(l_register);
                    l_registers[l_savable.SaveRegisterID] = l_register.Write();
                }
                // An object with no savable managers still gets an empty entry under its GUID.
                l_objects[l_object.Guid] = l_registers;
            }

            JsonObject l_root = new JsonObject { [OBJECTS_KEY] = l_objects };

            // Not required: without an effects manager, the effects key is left out and no error
            // is logged.
            IEffectsSceneManager l_effects = Container.Scene.GetElement<IEffectsSceneManager>(false);
            if (l_effects != null)
            {
                SaveRegister l_register = new SaveRegister(EFFECTS_REGISTER_ID);
                l_effects.Save(l_register);
                l_root[EFFECTS_KEY] = l_register.Write();
            }

            File.WriteAllText(p_path, l_root.ToJsonString());
        }

        /// <summary>
        /// Loads every savable manager found in the file; managers missing from it keep their state.
        /// </summary>
        public void LoadGame(string p_path)
        {
            JsonObject l_root = JsonNode.Parse(File.ReadAllText(p_path)).AsObject();
            JsonObject l_objects = l_root[OBJECTS_KEY] as JsonObject;

            IsLoadingGame = true;

            // ToArray takes a copy of the list first, so Load calls that change the scene's
            // objects or an object's managers cannot break the loops.
            foreach (IObjectContainer l_object in Container.Scene.Objects.ToArray())
            {
                // The null-conditional covers a file without an objects key. An object that is
                // absent from the file, or whose entry is not a JSON object, is skipped.
                if (!(l_objects?[l_object.Guid] is JsonObject l_registers))
                {
                    continue;
                }

                foreach (ISavableObjectManager l_savable in l_object.GetElements<ISavableObjectManager>().ToArray())
                {
                    if (l_registers[l_savable.SaveRegisterID] is JsonObject l_register)
                    {
                        l_savable.Load(SaveRegister.Read(l_register));
                    }
                }
            }

            IEffectsSceneManager l_effects = Container.Scene.GetElement<IEffectsSceneManager>(false);
            if (l_effects != null && l_root[EFFECTS_KEY] is JsonObject l_effectsRegister)
            {
                l_effects.Load(SaveRegister.Read(l_effectsRegister));
            }

            IsLoadingGame = false;
            OnPostGameplayLoad?.Invoke();
        }
    }
}
