// Stand-in for the core framework's save register: values by index and runtime child registers, kept as JSON.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using ElleLia.Core.Save.Data;

namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// A register of values by index with runtime child registers; written to and read from a JsonObject.
    /// </summary>
    public class SaveRegister : ISaveRegisterController, ILoadRegisterController
    {
        /// <summary>
        /// Options used for every value: public fields are included.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private readonly string _definitionGuid;
        private readonly Dictionary<int, JsonNode> _values = new Dictionary<int, JsonNode>();
        private readonly List<(Guid ID, SaveRegister Register)> _children = new List<(Guid, SaveRegister)>();
        private readonly Dictionary<Guid, List<Action<ISaveRegisterController>>> _saveCallbacks =
            new Dictionary<Guid, List<Action<ISaveRegisterController>>>();

        public SaveRegister(string p_definitionGuid)
        {
            _definitionGuid = p_definitionGuid;
        }

        public RegisterDefinitionSO Definition => RegisterDefinitionSO.Get(_definitionGuid);

        public void SetValue<T>(int p_index, T p_value)
        {
            _values[p_index] = JsonSerializer.SerializeToNode(p_value, _jsonOptions);
        }

        public T GetValue<T>(int p_index)
        {
            if (!_values.TryGetValue(p_index, out JsonNode l_node) || l_node == null)
            {
                return default;
            }

            return l_node.Deserialize<T>(_jsonOptions);
        }

        public Guid CreateRuntimeRegister(string p_definitionGuid)
        {
            Guid l_id = Guid.NewGuid();
            _children.Add((l_id, new SaveRegister(p_definitionGuid)));
            return l_id;
        }

        public Guid CreateRuntimeRegister(RegisterDefinitionSO p_definition)
        {
            return CreateRuntimeRegister(p_definition.Guid);
        }

        public void SubscribeRuntimeRegisterSaveCallback(Guid p_register, Action<ISaveRegisterController> p_callback)
        {
            if (!_saveCallbacks.TryGetValue(p_register, out List<Action<ISaveRegisterController>> l_callbacks))
            {
                l_callbacks = new List<Action<ISaveRegisterController>>();
                _saveCallbacks.Add(p_register, l_callbacks);
            }

            l_callbacks.Add(p_callback);
        }

        /// <summary>
        /// Runs <paramref name="p_callback"/> right away on each current child register, in order.
        /// </summary>
        public void SubscribeRuntimeRegisterLoadCallback(Action<ILoadRegisterController> p_callback)
        {
            foreach ((Guid _, SaveRegister l_child) in _children.ToArray())
            {
                p_callback(l_child);
            }
        }

        public void RemoveAllRuntimeElements()
        {
            _children.Clear();
            _saveCallbacks.Clear();
        }

        /// <summary>
        /// Runs the save callbacks of the child registers, then returns the whole tree as JSON.
        /// </summary>
        public JsonObject Write()
        {
            JsonObject l_values = new JsonObject();
            JsonArray l_children = new JsonArray();
            // A callback may add or remove runtime registers of this one, so iterate over a snapshot.
            foreach ((Guid l_id, SaveRegister l_child) in _children.ToArray())
            {
                if (_saveCallbacks.TryGetValue(l_id, out List<Action<ISaveRegisterController>> l_callbacks))
                {
                    foreach (Action<ISaveRegisterController> l_callback in l_callbacks.ToArray())
                    {
                        l_callback(l_child);
                    }
                }

                l_children.Add(l_child.Write());
            }

            foreach (KeyValuePair<int, JsonNode> l_value in _values)
            {
                l_values[l_value.Key.ToString()] = l_value.Value?.DeepClone();
            }

            return new JsonObject
            {
                ["definition"] = _definitionGuid,
                ["values"] = l_values,
                ["children"] = l_children
            };
        }

        /// <summary>
        /// Builds a register tree from JSON made by <see cref="Write"/>.
        /// </summary>
        public static SaveRegister Read(JsonObject p_json)
        {
            SaveRegister l_register = new SaveRegister((string)p_json["definition"]);
            if (p_json["values"] is JsonObject l_values)
            {
                foreach (KeyValuePair<string, JsonNode> l_value in l_values)
                {
                    l_register._values[int.Parse(l_value.Key)] = l_value.Value?.DeepClone();
                }
            }

            if (p_json["children"] is JsonArray l_children)
            {
                foreach (JsonNode l_child in l_children)
                {
                    l_register._children.Add((Guid.NewGuid(), Read(l_child.AsObject())));
                }
            }

            return l_register;
        }
    }
}
