/*
 * Pans a camera holder by pointer drags and keeps it gliding after release with a decaying
 * velocity. Drag events set the dragging flag and delta; Update runs the glide only between drags,
 * and every move is clamped to bounds that RedefineBounds takes from the map's corner fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Rendania.Services;

public class CameraMover : HexMB, IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	const float epsilon = 1.4e-44f;
	
	public Camera mainCamera;
	public Transform cameraHolder;

	private Vector3 delta;
	private bool dragging;
	private bool inertia;
	
	[HideInInspector] public Vector2 lowerBound;
	[HideInInspector] public Vector2 upperBound;

	public void Update() {

		if ( !dragging && inertia ) {
			UpdateInertia();
		}
		else {
			// A new drag cancels any leftover inertia.
			inertia = false;
		}
	}

	public void OnBeginDrag( PointerEventData eventData ) {
		dragging = true;
	}

	public void OnDrag( PointerEventData eventData ) {

		// Screen pixels become viewport fractions, negated so the view moves opposite to the
		// pointer.
		delta = -mainCamera.ScreenToViewportPoint( eventData.delta );

		UpdateCameraPosition( delta * Settings.CameraDragSpeed );
	}

	public void OnEndDrag( PointerEventData eventData ) {
		dragging = false;
		inertia = true;
	}

	private void UpdateInertia() {

		// Shrinks delta each frame by rate times frame time; with rate 5 at 0.02 s, 90% remains.
		delta -= delta * Settings.CameraDragDeccelerationRate * Time.deltaTime;

		UpdateCameraPosition( delta * Settings.CameraDragSpeed );

		// Inertia stops once both components lie within epsilon of zero.
		if ( ( delta.y > 0 && delta.y < epsilon ) || ( delta.y < 0 && delta.y > -epsilon ) ) {
			if ( ( delta.x > 0 && delta.x < epsilon ) || ( delta.x < 0 && delta.x > -epsilon ) )
				inertia = false;
		}
	}

	private void UpdateCameraPosition( Vector3 offset ) {
		// Horizontal offset is scaled an extra 1.4 times; the second assignment then clamps x and
		// y to the bounds, leaving z untouched.
		cameraHolder.position = new Vector3(
			cameraHolder.position.x + offset.x * 1.4f,
			cameraHolder.position.y + offset.y,
			cameraHolder.position.z
		);
		cameraHolder.position = new Vector3(
			Mathf.Clamp( cameraHolder.position.x, lowerBound.x, upperBound.x ),
			Mathf.Clamp( cameraHolder.position.y, lowerBound.y, upperBound.y ),
			cameraHolder.position.z
		);
	}

	/// <summary>
	/// Must run after the map exists; the z of the corner fields is dropped.
	/// </summary>
	public void RedefineBounds() {
		lowerBound = MapService.Map.GetField( 0, 0 ).Transform.position;
		upperBound = MapService.Map.GetField( MapService.MapWidth - 1, MapService.MapHeight - 1 ).Transform.position;
	}

}
