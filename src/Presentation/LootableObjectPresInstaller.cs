/*
 * Presentation installer for lootable objects: after the base presentation install runs, it
 * constructs a LootableObjectPresManager on the same container and keeps no reference to it.
 */
using System.Diagnostics.CodeAnalysis;
using ElleLia.Core.Architecture.Presentation;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Pouches.Logic;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Presentation
{ 
    [UsedImplicitly]
    public class LootableObjectPresInstaller : PresentationInstaller<LootableObjectInstaller>
    {
        public override void Install()
        {
            base.Install();
            new LootableObjectPresManager(Container);
        }
    }
}
