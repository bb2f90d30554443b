// Stand-in for the studio framework's scene audio manager: hands events on to the sound engine stand-in.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Audio.Logic
{
    /// <summary>
    /// Posts sound events on objects; a missing event plays nothing.
    /// </summary>
    public class SceneAudioManager : LogicManager<ISceneContainer>, ISceneAudioManager
    {
        public SceneAudioManager(ISceneContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        public void Post(AK.Wwise.Event p_event, GameObject p_target)
        {
            p_event?.Post(p_target);
        }
    }
}
