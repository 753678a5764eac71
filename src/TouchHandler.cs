using UnityEngine;

/// <summary>
/// Base of the scripts that react to touches on the screen.
/// </summary>
public abstract class TouchHandler : MonoBehaviour {

	protected abstract void OnTouchStart (Vector3 tapPosition, ScreenTouchType touchType);

	protected abstract void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);

	protected abstract void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType);
}
