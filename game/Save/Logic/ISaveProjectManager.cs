using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// Writes the game state to a file and loads it back.
    /// </summary>
    public interface ISaveProjectManager : ILogicManager<IProjectContainer>
    {
        /// <summary>
        /// True while <see cref="LoadGame"/> runs.
        /// </summary>
        bool IsLoadingGame { get; }

        /// <summary>
        /// Raised after a game was loaded.
        /// </summary>
        event Action OnPostGameplayLoad;

        void SaveGame(string p_path);
        void LoadGame(string p_path);
    }
}
