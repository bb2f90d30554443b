/*
 * Contract for items that take a sharpening bonus to uses, maximum durability and efficiency, and
 * that report whether they are sharpened.
 */
using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Items.Inventory.Data
{
	public interface ISharpenableItem
	{
		public static readonly UintID EfficiencyStatisticID = new UintID(26 | 196608);

		bool IsSharpened { get; }
		
		void Sharpen(int p_usesAmount, int p_maxDurabilityBonus, int p_efficiencyBonus);
	}
}
