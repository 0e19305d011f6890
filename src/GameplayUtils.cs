/*
 * Converts a world position to a point in canvas units measured from the canvas centre, clamping
 * the viewport coordinates first.
 */
using UnityEngine;

public class GameplayUtils 
{
	public static Vector2 WorldToUIPosition( RectTransform _CanvasTransform, Camera _Camera, Vector3 _WorldPosition )
	{
		// Limits of 0..1 on both axes clamp the point to the camera's visible viewport.
		return WorldToUIPosition( _CanvasTransform, _Camera, _WorldPosition, new Vector2( 0, 1 ), new Vector2( 0, 1 ) );
	}

	public static Vector2 WorldToUIPosition( RectTransform _CanvasTransform, Camera _Camera, Vector3 _WorldPosition, 
		Vector2 _XViewportLimits, Vector2 _YViewportLimits )
	{
		Vector2 UIPosition = Vector2.zero;
		Vector2 ViewportPosition = _Camera.WorldToViewportPoint(_WorldPosition);

		ViewportPosition.x = Mathf.Clamp( ViewportPosition.x, _XViewportLimits.x, _XViewportLimits.y );
		ViewportPosition.y = Mathf.Clamp( ViewportPosition.y, _YViewportLimits.x, _YViewportLimits.y );

		// Viewport 0..1 maps to minus half through plus half of the canvas size. For example, x
		// 0.75 on an 800-wide canvas gives 600 - 400 = 200.
		UIPosition.Set(
			ViewportPosition.x * _CanvasTransform.sizeDelta.x - (_CanvasTransform.sizeDelta.x * 0.5f),
			ViewportPosition.y * _CanvasTransform.sizeDelta.y - (_CanvasTransform.sizeDelta.y * 0.5f));
		return UIPosition;
	}
}
