/*
 * DynamoDB entity for a ranked result on a map, plus extension methods that rank one result
 * against another. The four BeterThen overloads cover every pairing of the stored RankedScore,
 * whose difficulty is an int, with the local RankedScoreState, whose difficulty is an enum,
 * casting the enum to int where the two meet.
 */
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;

namespace Rendania.Model {
    [DynamoDBTable( "RankedMaps" )]
    public class RankedScore : IVerifiable {

        public RankedScore() { }

        /// <summary>
        /// Hash key of the table; ToString reports it.
        /// </summary>
        [DynamoDBHashKey]
        public string Id { get; set; }

        [DynamoDBProperty]
        public string PlayerName { get; set; }

        [DynamoDBProperty]
        public string PlayerId { get; set; }

        [DynamoDBProperty]
        public int Score { get; set; }

        [DynamoDBProperty]
        public int Difficulty { get; set; }

        [DynamoDBProperty]
        public int Race { get; set; }

        [DynamoDBProperty]
        public int Faction { get; set; }

        /// <summary>
        /// Replacement is allowed only when this result beats the stored one; toReplace must be a
        /// RankedScore for the cast.
        /// </summary>
        public bool IsValid( IVerifiable toReplace ) => this.BeterThen( (RankedScore)toReplace );

        public override string ToString() => "RankedScore for ID: " + Id;   
    }

    public static class RankingScoresExtension {

        /// <summary>
        /// A missing rival always loses, higher difficulty wins, and at equal difficulty the lower
        /// score wins: 50 beats 60 at difficulty 2, while any score at difficulty 1 loses to
        /// difficulty 2.
        /// </summary>
        public static bool BeterThen( this RankedScore score, RankedScore toCompare ) {
            if ( toCompare == null )
                return true;
            if ( score.Difficulty > toCompare.Difficulty )
                return true;
            if ( score.Difficulty == toCompare.Difficulty && score.Score < toCompare.Score )
                return true;
            return false;
        }

        public static bool BeterThen( this RankedScore score, RankedScoreState toCompare ) {
            if ( toCompare == null )
                return true;

            // Relies on the enum's numeric values matching the stored ints.
            if ( score.Difficulty > (int)toCompare.difficulty )
                return true;

            if ( score.Difficulty == (int)toCompare.difficulty && score.Score < toCompare.score )
                return true;

            return false;
        }

        public static bool BeterThen( this RankedScoreState score, RankedScoreState toCompare ) {
            if ( toCompare == null )
                return true;

            // Enum order of the difficulty sets the ranking.
            if ( score.difficulty > toCompare.difficulty )
                return true;

            if ( score.difficulty == toCompare.difficulty && score.score < toCompare.score )
                return true;

            return false;
        }

        public static bool BeterThen( this RankedScoreState score, RankedScore toCompare ) {
            if ( toCompare == null )
                return true;

            if ( (int)score.difficulty > toCompare.Difficulty )
                return true;

            if ( (int)score.difficulty == toCompare.Difficulty && score.score < toCompare.Score )
                return true;

            return false;
        }

    }
}
