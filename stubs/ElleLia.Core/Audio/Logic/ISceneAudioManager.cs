// Stand-in for the studio framework's scene audio manager interface.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Audio.Logic
{
    /// <summary>
    /// Plays sound events in the scene.
    /// </summary>
    public interface ISceneAudioManager : ILogicManager<ISceneContainer>
    {
        void Post(AK.Wwise.Event p_event, GameObject p_target);
    }
}
