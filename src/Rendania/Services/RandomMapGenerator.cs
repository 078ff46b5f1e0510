/*
 * Builds a random hex map from RandomMap settings, drawing every random choice from one
 * System.Random seeded by the settings. GenerateCompleteMap stores the model, settings and parent,
 * sizes the map, then runs the stages in a fixed order: empty grid with neighbors, capitals and
 * towns, water, mountains, forests and snow. Each terrain stage scatters seed fields and then
 * grows them by converting neighbors, so each stage's checks run against the fields as earlier
 * stages left them. Any exception is logged rather than thrown, and AdjustFields runs in every
 * case, so even a partly built grid is returned.
 */
using System;
using System.Linq;
using Rendania.Model;
using UnityEngine;
using Random = System.Random;

namespace Rendania.Services {
	public class RandomMapGenerator : MapGenerator {
		
		public RandomMap mapSettings;
		
		private IMapModel model;
		private Random rng;

		public FieldsMap<IField> GenerateCompleteMap( IMapModel model, RandomMap mapSettings, Transform parent ) {
			this.model = model;
			this.mapSettings = mapSettings;
			this.parent = parent;
			rng = new Random( mapSettings.seed );
			
			SetMapSize( model.Width, model.Height );
			TryGenerateFields();
			Log.Info( "GENERATING MAP " + mapSettings.seed );

			return grid;
		}

		private void TryGenerateFields() {
			try {
				GenerateFields();
			}
			catch ( Exception e ) {
				Log.Exception( e );
			}
			finally {
				// Runs even after a failure, so every field's look matches its type.
				AdjustFields();
			}
		}

		private void GenerateFields() {
			GenerateEmptyMap();
			GenerateCities();
			GenerateWater();
			GenerateMountains();
			GenerateForests();
			GenerateSnows();
		}

		public void GenerateEmptyMap() {
			// The constructor takes height before width.
			grid = new FieldsMap<IField>( model.Height, model.Width );
			SpawnFields();
			// Neighbor lists are set for all fields before any stage reads nearbyFields.
			grid.fields.ForEach( SetSurroundingFields );
		}

		private void GenerateCities() {
			SpawnCapitals();
			SpawnCities();
		}

		/// <summary>
		/// Gives each spawned field its grid coordinates.
		/// </summary>
		protected override void SetupField( IField field, int x, int y ) {
			field.Setup( x, y );
		}

		private void SpawnCapitals() {
			// Capitals sit one field in from each corner.
			grid.GetField( 1, 1 ).SetAsCapital();
			grid.GetField( 1, model.Height - 2 ).SetAsCapital();
			grid.GetField( model.Width - 2, 1 ).SetAsCapital();
			grid.GetField( model.Width - 2, model.Height - 2 ).SetAsCapital();
		}

		private void SpawnCities() {
			// The drawn total counts the four capitals because the loop starts at 4: a draw of 7
			// adds 3 random towns besides one satellite per capital.
			var toSpawn = rng.Next( mapSettings.minTowns, mapSettings.maxTowns );

			SpawnSateliteCities();

			for ( int i = 4; i < toSpawn; i++ ) {
				grid.fields.FindAll( f => f.CanBecomeTown() ).RandomElement( rng ).SetAsTown();
			}
		}

		private void SpawnSateliteCities() {

			var capitals = grid.fields.FindAll( f => f.IsCapital() );

			for ( int i = 0; i < capitals.Count; i++ ) {
				// Satellite towns go exactly two steps from their capital.
				var fieldsToChoose = grid.fields.FindAll( f => Distance( capitals[i], f ) == 2 );

				fieldsToChoose.RandomElement( rng ).SetAsTown();
			}
		}

		private void GenerateWater() {
			SpawnReservoirs();

			for ( int i = 0; i < mapSettings.waterIterations; i++ ) {
				EnlargeReservoirs();
			}
		}

		private void SpawnReservoirs() {
			var toSpawn = rng.Next( mapSettings.minReservoirs, mapSettings.maxReservoirs );
			// Shuffling and taking the first toSpawn picks distinct fields; more seeds than
			// candidates throws ArgumentOutOfRangeException, which TryGenerateFields logs.
			var fieldsToChoose = grid.fields.FindAll( f => f.CanBecomeWater() ).ShuffleToNew( rng );

			for ( int i = 0; i < toSpawn; i++ ) {
				fieldsToChoose[i].SetAsWater();
			}
		}

		private void EnlargeReservoirs() {
			var toAdd = rng.Next( mapSettings.minReservoirsIncrease, mapSettings.maxReservoirsIncrease );

			for ( int i = 0; i < toAdd; i++ ) {
				// Reshuffled on every step, so fields added in this round can grow as well.
				var waterFields = grid.fields.FindAll( f => f.IsWater() ).ShuffleToNew( rng );
				// Picks a random water field that still has a neighbor able to become water; when
				// none is left, the settings cannot be met.
				var toAddTo = waterFields.Find( f => f.nearbyFields.Any( nf => nf.CanBecomeWater() ) );

				if ( toAddTo == null ) {
					throw new ImposibleSettingsException( mapSettings.seed, "No more place for water!" );
				}

				var randomWaterAvaliableField = toAddTo.nearbyFields
					.FindAll( f => f.CanBecomeWater() )
					.ShuffleToNew( rng );

				// One random eligible neighbor becomes water.
				randomWaterAvaliableField[0].SetAsWater();
			}
		}

		/// <summary>
		/// Same seed-and-grow pattern as water, applied to forests; snow and mountains repeat it
		/// with their own checks.
		/// </summary>
		private void GenerateForests() {
			SpawnForests();

			for ( int i = 0; i < mapSettings.forestsIterations; i++ ) {
				EnlargeForsets();
			}
		}

		private void SpawnForests() {
			var toSpawn = rng.Next( mapSettings.minForestsSeeds, mapSettings.maxForsetsSeeds );
			var fieldsToChoose = grid.fields.FindAll( f => f.CanBecomeForest() ).ShuffleToNew( rng );

			for ( int i = 0; i < toSpawn; i++ ) {
				fieldsToChoose[i].SetAsForest();
			}
		}

		private void EnlargeForsets() {
			var toAdd = rng.Next( mapSettings.minForestsIncrease, mapSettings.maxForestsIncrease );

			for ( int i = 0; i < toAdd; i++ ) {
				var forests = grid.fields.FindAll( f => f.IsForest() ).ShuffleToNew( rng );
				var toAddTo = forests.Find( f => f.nearbyFields.Any( nf => nf.CanBecomeForest() ) );

				if ( toAddTo == null ) {
					throw new ImposibleSettingsException( mapSettings.seed, "No more place for forest!" );
				}

				var randomForestAvaliableField = toAddTo.nearbyFields
					.FindAll( f => f.CanBecomeForest() )
					.ShuffleToNew( rng );

				randomForestAvaliableField[0].SetAsForest();
			}
		}

		private void GenerateSnows() {
			SpawnSnows();

			for ( int i = 0; i < mapSettings.snowIterations; i++ ) {
				EnlargeSnow();
			}
		}

		private void SpawnSnows() {
			var toSpawn = rng.Next( mapSettings.minSnowSeeds, mapSettings.maxSnowSeeds );
			var fieldsToChoose = grid.fields.FindAll( f => f.CanBecomeSnow() ).ShuffleToNew( rng );

			for ( int i = 0; i < toSpawn; i++ ) {
				fieldsToChoose[i].SetAsSnow();
			}
		}

		private void EnlargeSnow() {
			var toAdd = rng.Next( mapSettings.minSnowIncrease, mapSettings.maxSnowIncrease );

			for ( int i = 0; i < toAdd; i++ ) {
				var snows = grid.fields.FindAll( f => f.IsSnow() ).ShuffleToNew( rng );
				var toAddTo = snows.Find( f => f.nearbyFields.Any( nf => nf.CanBecomeSnow() ) );

				if ( toAddTo == null ) {
					throw new ImposibleSettingsException( mapSettings.seed, "No more place for snow!" );
				}

				var randomSnowAvaliableField = toAddTo.nearbyFields
					.FindAll( f => f.CanBecomeSnow() )
					.ShuffleToNew( rng );

				randomSnowAvaliableField[0].SetAsSnow();
			}
		}

		private void GenerateMountains() {
			SpawnMountains();

			for ( int i = 0; i < mapSettings.mountainsIterations; i++ ) {
				EnlargeMountains();
			}
		}

		private void SpawnMountains() {
			var toSpawn = rng.Next( mapSettings.minMountainsSeeds, mapSettings.maxMountainsSeeds );
			var fieldsToChoose = grid.fields.FindAll( f => f.CanBecomeMountain() ).ShuffleToNew( rng );

			for ( int i = 0; i < toSpawn; i++ ) {
				fieldsToChoose[i].SetAsMountain();
			}
		}

		private void EnlargeMountains() {
			var toAdd = rng.Next( mapSettings.minMountainsIncrease, mapSettings.maxMountainsIncrease );

			for ( int i = 0; i < toAdd; i++ ) {
				var mountains = grid.fields.FindAll( f => f.IsMountain() ).ShuffleToNew( rng );
				var toAddTo = mountains.Find( f => f.nearbyFields.Any( nf => nf.CanBecomeMountain() ) );

				if ( toAddTo == null ) {
					throw new ImposibleSettingsException( mapSettings.seed, "No more place for mountains!" );
				}

				var randomMountainAvaliableField = toAddTo.nearbyFields
					.FindAll( f => f.CanBecomeMountain() )
					.ShuffleToNew( rng );

				randomMountainAvaliableField[0].SetAsMountain();
			}
		}

		/// <summary>
		/// Hex distance between grid coordinates whose odd columns are offset: rows covered by
		/// diagonal steps are subtracted from the row gap.
		/// </summary>
		public int Distance( IField from, IField to ) {

			int dx = to.X - from.X;
			int dy = to.Y - from.Y;

			var xAbs = Mathf.Abs( dx );
			var yAbs = Mathf.Abs( dy );

			// The direction of dy and the parity of from.X decide whether (xAbs+1)/2 or xAbs/2
			// rows come free. From (1,1) to (3,2) the column is odd, so yAbs becomes 1-1=0 and the
			// distance is 2; from (2,2) to (3,1) the result is 1.
			if ( dy < 0 ^ (from.X & 1) == 1 )
				yAbs = Mathf.Max( 0, yAbs - (xAbs + 1) / 2 );
			else
				yAbs = Mathf.Max( 0, yAbs - xAbs / 2 );

			return xAbs + yAbs;
		}

		private void AdjustFields() {
			for ( int i = 0; i < grid.fields.Count; i++ ) {
				grid.fields[i].AdjustToType();
			}
		}

		/// <summary>
		/// The message is prefixed with the seed in brackets, e.g. " [7] No more place for water!".
		/// </summary>
		public class ImposibleSettingsException : Exception {
			public ImposibleSettingsException( int seed, string msg )
				: base( " [" + seed + "] " + msg ) {
			}
		}

	}
}
