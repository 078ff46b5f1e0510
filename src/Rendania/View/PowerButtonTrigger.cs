/*
 * Chooses the power button tooltip by the race of the faction whose turn it is. Any other race,
 * such as Neutral, gets the default settings.
 */
using Rendania.ScriptableObjects;

namespace Rendania.View {
	public class PowerButtonTrigger : ToolTipTrigger {
		public ToolTipInfo svarog;
		public ToolTipInfo devana;
		public ToolTipInfo nyja;
		public ToolTipInfo veles;

		protected override ToolTipInfo GetSettings() {
			switch (RacesService.GetRace(TurnService.Current))
			{
				case Race.Svarog: return svarog;
				case Race.Devana: return devana;
				case Race.Nyja: return nyja;
				case Race.Veles: return veles;
				default: return defaultSettings;
			}
		}
	}
}
