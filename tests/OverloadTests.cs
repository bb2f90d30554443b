/*
 * Tests, in the example scene, that carrying more than the player's max-weight statistic applies
 * an overload effect that refuses jumping and sprinting, lowers speed and prints a notice, and
 * that the effect lifts once weight no longer exceeds the limit. Overload makes the sword weigh 50
 * and adds it, and the tests rely on that exceeding the scene's limit. One test drives the
 * overload condition directly, and another checks that the effect survives a save and load.
 */
using System;
using System.IO;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Example;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Movement.Data;
using ElleLia.VF.Movement.Logic;
using UnityEngine;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class OverloadTests : SceneTest
    {
        /// <summary>
        /// Resolved from the scene on every access, so it always reflects the current player after
        /// a load.
        /// </summary>
        private IMovementPlayerManager Move => _scene.Get<IMovementPlayerManager>(_scene.Player);

        private IStatistic Stat(uint p_id) => _scene.Get<IStatisticsObjectManager>(_scene.Player).GetStatistic(new UintID(p_id));

        /// <summary>
        /// The tests expect 3 while overloaded and 5 otherwise.
        /// </summary>
        private float Speed => Stat(ExampleScene.SPEED_STAT_ID).GetValue(true);

        private void Overload()
        {
            // This writes the sword's item data, so every sword added afterwards counts as 50.
            _scene.Sword.Data.Weight = 50f;
            PlayerInventory.Add(_scene.Sword);
        }

        [Fact]
        public void OverloadVetoesJumpUntilWeightDrops()
        {
            _scene.Start();
            Overload();
            Assert.False(Move.TryJump());
            // Removing the sword lifts the veto, and dropping the max weight to 0 brings it back
            // without any inventory change, so the check follows the statistic too.
            PlayerInventory.Remove(_scene.Sword);
            Assert.True(Move.TryJump());
            Stat(InventorySceneConfigSO.MAX_WEIGHT_STAT_ID).SetBaseValue(0f);
            Assert.False(Move.TryJump());
        }

        [Fact]
        public void EffectBlocksSprintNotifiesAndModifiesOnce()
        {
            _scene.Start();
            // Console output is captured to count notifications, and the original writer is put
            // back before any assertion runs.
            TextWriter l_console = Console.Out;
            StringWriter l_out = new StringWriter();
            Console.SetOut(l_out);
            Overload();
            // A second item added while already overloaded must not notify again or stack another
            // speed modifier.
            PlayerInventory.Add(_scene.Apple);
            bool l_sprint = Move.TryChangeMoveSpeed(MoveSpeed.Sprint);
            bool l_walk = Move.TryChangeMoveSpeed(MoveSpeed.Walk);
            Move.TryJump();
            Console.SetOut(l_console);

            Assert.False(l_sprint);
            Assert.True(l_walk);
            // Splitting on the message gives one more piece than there are occurrences, so 2 means
            // it was printed exactly once across the sword, the apple, the sprint attempt and the
            // jump.
            Assert.Equal(2, l_out.ToString().Split("You carry too much").Length);
            Assert.Equal(3f, Speed);
            PlayerInventory.Remove(_scene.Sword);
            Assert.Equal(5f, Speed);
        }

        [Fact]
        public void ConditionIsMetAtEqualWeight()
        {
            _scene.Start();
            IStatistic l_max = Stat(InventorySceneConfigSO.MAX_WEIGHT_STAT_ID);
            float l_weight = PlayerInventory.TotalWeight;
            OverloadEffectCondition l_condition = new OverloadEffectCondition();
            int l_met = 0;
            l_condition.OnMet += () => l_met++;
            IObjectContainer l_player = _scene.Player.GetComponent<ObjectContainer>();
            // It is activated twice on the same container, and the later counts show that this
            // raises OnMet only once per change.
            l_condition.Activate(l_player);
            l_condition.Activate(l_player);
            // With the limit 0.1 below the carried weight the condition is not met, and raising
            // the limit to exactly that weight makes it met, so equality counts as met.
            l_max.SetBaseValue(l_weight - 0.1f);
            Assert.False(l_condition.IsMet);
            l_max.SetBaseValue(l_weight);
            Assert.Equal(1, l_met);
            // After Deactivate, setting the limit again raises no event; once reactivated, a
            // change that keeps the limit above the weight brings the count to 2.
            l_condition.Deactivate(l_player);
            l_max.SetBaseValue(l_weight);
            Assert.Equal(1, l_met);
            l_condition.Activate(l_player);
            l_max.SetBaseValue(l_weight + 1f);
            Assert.Equal(2, l_met);

            OverloadEffectCondition l_bare = new OverloadEffectCondition();
            // A bare container with no statistics or inventory counts as met.
            l_bare.Activate(new GameObject().AddComponent<ObjectContainer>());
            Assert.True(l_bare.IsMet);

            Overload();
            // The movement veto uses the same inclusive bound, so jumping is allowed at exactly
            // the limit.
            l_max.SetBaseValue(PlayerInventory.TotalWeight);
            Assert.True(Move.TryJump());
        }

        [Fact]
        public void EffectDataSavesAndLoadsOntoPlayer()
        {
            _scene.Start();
            Overload();
            // GetTempFileName creates an empty file, and the file is deleted once the load has
            // read it.
            string l_path = Path.GetTempFileName();
            _scene.Save.SaveGame(l_path);
            _scene.Save.LoadGame(l_path);
            File.Delete(l_path);

            Assert.False(Move.TryJump());
            Assert.Equal(3f, Speed);
            // Raising the limit after the load still lifts both the veto and the speed penalty, so
            // the restored effect stays tied to the statistic.
            Stat(InventorySceneConfigSO.MAX_WEIGHT_STAT_ID).SetBaseValue(PlayerInventory.TotalWeight);
            Assert.True(Move.TryJump());
            Assert.Equal(5f, Speed);
        }
    }
}
