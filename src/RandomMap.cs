/*
 * Settings for random map generation: a town count range, plus seed counts, growth rounds and
 * growth per round for water, forests, snow and mountains, with a seed and the map model.
 */
using Rendania.Model;

public class RandomMap {
	/// <summary>
	/// Min and max pairs go to System.Random.Next, so each max is exclusive.
	/// </summary>
	public int minTowns;
	public int maxTowns;

	public int waterIterations;
	public int minReservoirs;
	public int maxReservoirs;
	public int minReservoirsIncrease;
	public int maxReservoirsIncrease;

	public int forestsIterations;
	public int minForestsSeeds;
	public int maxForsetsSeeds;
	public int minForestsIncrease;
	public int maxForestsIncrease;

	public int snowIterations;
	public int minSnowSeeds;
	public int maxSnowSeeds;
	public int minSnowIncrease;
	public int maxSnowIncrease;

	public int mountainsIterations;
	public int minMountainsSeeds;
	public int maxMountainsSeeds;
	public int minMountainsIncrease;
	public int maxMountainsIncrease;

	public int seed;
	public IMapModel model;
}
