/*
 * Picks the tooltip for a map field. A field holding a power-up shows that power-up's tooltip;
 * otherwise the field type decides, and anything unmatched falls back to the default settings.
 */
using Rendania.ScriptableObjects;
using ScriptableObjects.PowerUps;

namespace Rendania.View {
	public class FieldToolTipTrigger : ToolTipTrigger {
		public Field            field;
		public ToolTipInfo water;
		public ToolTipInfo blocker;
		public ToolTipInfo town;
		public ToolTipInfo capital;
		public ToolTipInfo unitsPowerUp;
		public ToolTipInfo moralePowerUp;
		public ToolTipInfo cityGrowthPowerUp;
		public ToolTipInfo racePowerPowerUp;

		protected override ToolTipInfo GetSettings() {
			if (!PowerUpsService.FieldIsEmpty(field))
				return GetPowerUpToolTip();

			return GetFieldToolTip();
		}

		private ToolTipInfo GetPowerUpToolTip() {
			var type = PowerUpsService.GetPowerUp(field);

			// A non-empty field whose power-up is null, or not one of the four listed types, gets
			// the default tooltip.
			if (type != null) {
				switch (type) {
					case PowerUpType.Units: return unitsPowerUp;
					case PowerUpType.Morale: return moralePowerUp;
					case PowerUpType.CityGrowth: return cityGrowthPowerUp;
					case PowerUpType.Power: return racePowerPowerUp;
				}
			}

			return defaultSettings;
		}

		private ToolTipInfo GetFieldToolTip() {
			switch (field.Type) {
				case FieldType.Water: return water;
				// Mountains use the blocker tooltip, and other unlisted types use the default.
				case FieldType.Mountain: return blocker;
				case FieldType.Town: return town;
				case FieldType.Capital: return capital;
				default: return defaultSettings;
			}
		}
	}
}
