using Xunit;

namespace ElleLia.VF.Tests
{
    public class InventoryTests : SceneTest
    {
        [Fact]
        public void PlayerInventoryInstalledByTheSceneHoldsAnAddedItem()
        {
            _scene.Start();

            Assert.True(PlayerInventory.Add(_scene.Sword, p_amount: 1));
            Assert.True(PlayerInventory.HasItem(_scene.Sword));
            Assert.Equal(1, PlayerInventory.GetItemAmount(_scene.Sword));
        }
    }
}
