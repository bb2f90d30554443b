// Stand-in for the core framework's quest node grouping attribute (used by the quest editor's menus).
using System;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// Names the group a quest or logic node is listed under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NodeGroupAttribute : Attribute
    {
        public NodeGroupAttribute(string p_group)
        {
            Group = p_group;
        }

        public string Group { get; }
    }
}
