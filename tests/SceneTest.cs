using System;
using ElleLia.VF.Example;
using ElleLia.VF.Items.Inventory.Logic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElleLia.VF.Tests
{
    /// <summary>
    /// Builds the example's scene for each test and unloads it afterwards; the engine's objects are
    /// shared by the whole process, so tests run one at a time.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly ExampleScene _scene = new ExampleScene();

        protected IInventoryObjectManager PlayerInventory => _scene.Get<IInventoryObjectManager>(_scene.Player);

        protected IInventoryObjectManager ChestInventory => _scene.Get<IInventoryObjectManager>(_scene.Chest);

        public void Dispose() => _scene.Unload();
    }
}
