/*
 * Moves the camera between a zoomed-out view sized from the map height and zoomed-in spots for
 * each faction, animating with coroutines. ZoomOut and ZoomIn cancel any running move, append
 * VerifyMover to the caller's callback, and start Out or In, which run Move and then invoke that
 * callback. The moving flag shared with VerifyMover decides whether the drag-driven CameraMover is
 * enabled afterwards, and zoom-in targets come from saved positions or a default spot for the
 * faction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine;
using Rendania.Services;

public class CameraManager : HexMB, ICameraManager {

    public CameraMover mover;
	
	private bool moving;
    
    private Dictionary<Faction, Vector3> lastZoomedPositions = new Dictionary<Faction, Vector3>( new FactionComparer() );

    /// <summary>
    /// Turns dragging off and forgets every saved faction position.
    /// </summary>
    public void ResetState() {
        mover.enabled = false;

		lastZoomedPositions.Clear();
    }

	public void ZoomOut( Action onComplete ) {
		// Cancels any zoom still running; that zoom's callback then never runs.
		StopAllCoroutines();

        // Appending keeps the caller's callback first; a null onComplete becomes VerifyMover
        // alone.
        onComplete += VerifyMover;

		StartCoroutine( Out( onComplete ) );
	}

	public void ZoomIn( Faction starting, Action onComplete ) {
		ZoomIn( GetLastPositionFor( starting ), onComplete );
	}

	public void ZoomIn( Vector3 position, Action onComplete ) {
		StopAllCoroutines();
		
        onComplete += VerifyMover;

		StartCoroutine( In( onComplete, position ) );
	}

	private IEnumerator Out( Action onComplete ) {
		// Stays true after zooming out, so VerifyMover leaves dragging off until In clears the
		// flag.
		moving = true;
		
        yield return StartCoroutine( Move( GetCameraZoomedOutPos(), Settings.CameraAutoZoomSpeed ) );

		onComplete();
	}

    private Vector3 GetCameraZoomedOutPos() {
        // Camera height and depth fall linearly with map height; for height 10, y is -7.068 and z
        // is -19.223.
        var y = MapService.MapHeight * -2.071f + 13.642f; // see: Camera Field Of View
        var z = MapService.MapHeight * -3.228f + 13.057f; // see: Camera Field Of View
        return new Vector3( Settings.CameraZoomedOutPosX, y, z );
    }

	private IEnumerator In( Action onComplete, Vector3 toMove ) {
        var clampedToMove = ClampPositionToMove( toMove );
        
        if ( Vector3.Distance( transform.position, clampedToMove ) < Settings.CameraMinDistanceToMove ) {
			// Waits one frame even when no move is needed, so onComplete still runs after ZoomIn
			// has returned.
			yield return null;

			moving = false;
			onComplete();
			yield break;
		}

		// A change in z above 10 uses the zoom speed; smaller, mostly flat moves use the flat
		// speed.
		var speed = Mathf.Abs( transform.position.z - clampedToMove.z ) > 10
			? Settings.CameraAutoZoomSpeed
			: Settings.CameraAutoZoomFlatSpeed;

		yield return StartCoroutine( Move( clampedToMove, speed ) );

		moving = false;

		onComplete();
	}

	private IEnumerator Move( Vector3 toMove, float speed ) {
		float startTime = Time.time;
		// Duration in seconds is distance over speed, e.g. 20 units at speed 10 take 2 s; a zero
		// duration ends the move at once.
		float journeyDuration = Vector3.Distance( transform.position, toMove ) / speed;
		Vector3 startingPos = transform.position;
		Func<float, float> easingFunc = Settings.CameraAutoZoomEasingFunc;
		
		if ( journeyDuration <= 0 ) yield break;

		float elapsed = 0;
		float fracJourney = 0;
		float easedFrac = 0;
		while ( !Mathf.Approximately( fracJourney, 1f ) ) {
			elapsed = (Time.time - startTime);
			// Fraction of time elapsed, clamped so the last frame lands on the target and ends the
			// loop.
			fracJourney = Mathf.Clamp01( elapsed / journeyDuration );
			easedFrac = easingFunc( fracJourney );

			transform.position = Vector3.Lerp( startingPos, toMove, easedFrac );
			yield return null;
		}
	}

    /// <summary>
    /// Keeps x and y inside the mover's drag bounds; z passes through unchanged.
    /// </summary>
    private Vector3 ClampPositionToMove( Vector3 toMove ) => new Vector3(
                    Mathf.Clamp( toMove.x, mover.lowerBound.x, mover.upperBound.x ),
                    Mathf.Clamp( toMove.y, mover.lowerBound.y, mover.upperBound.y ),
                    toMove.z
                );

    private Vector3 GetDefaultCameraByFaction( Faction faction ) {
		// Maps narrower than 8 center on the middle field; wider maps use the faction's capital.
		if ( MapService.MapWidth < 8 )
			return MapService.Map.GetField( MapService.MapWidth / 2, MapService.MapHeight / 2 ).Transform.position;

		return CitiesService.Capitals.Find( f => f.FactionMember.Faction == faction ).Transform.position;
	}

	/// <summary>
	/// Only x and y are kept; the Vector2 converts back to a Vector3 with z of 0.
	/// </summary>
	public void SaveLastPositionFor( Faction faction ) => lastZoomedPositions[faction] = new Vector2( transform.position.x, transform.position.y );

	private Vector3 GetLastPositionFor( Faction faction ) {

		// A zero entry counts as unsaved and falls back to the default spot.
		if ( !lastZoomedPositions.ContainsKey( faction ) || lastZoomedPositions[faction] == Vector3.zero ) {
			return GetDefaultCameraByFaction( faction );
		}
		
		return lastZoomedPositions[faction];
	}

    /// <summary>
    /// Dragging is enabled only while the game runs, no zoom is in progress and the current faction
    /// is not AI.
    /// </summary>
    private void VerifyMover() => mover.enabled = GamePlayService.IsGameOn && !moving && !FactionService.IsCurrentAI();

    public void ForceStop() => StopAllCoroutines();

}
