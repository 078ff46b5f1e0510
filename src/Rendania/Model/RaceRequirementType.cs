/*
 * Kinds of progress a race requirement can count: games won, games played or powers used.
 */
namespace Rendania.Model
{
    public enum RaceRequirementType : int
    {
        GamesWon,
        GamesPlayed,
        PowersUsed
    }

    
}
