using UnityEngine;

/// <summary>
/// Base of the screens. While isUpdateInput is on, a press selects the Button under the pointer and a
/// release puts the Button under it in _uiButton for that frame, so a screen acts when both are the
/// same button.
/// </summary>
public class ScreenBase : MonoBehaviour
{
	protected bool isUpdateInput;
	protected Vector3 offScreen;
	protected Button selectButton;
	protected Button _uiButton;

	protected virtual void Awake ()
	{
	}

	protected virtual void Start ()
	{
	}

	void Update ()
	{
		if (isUpdateInput) {
			UpdateInput ();
		}
	}

	public virtual void InitScreen ()
	{
	}

	public virtual void OnScreenLoadComplete ()
	{
		isUpdateInput = true;
	}

	public virtual void ExitScreen ()
	{
		isUpdateInput = false;
	}

	protected virtual void UpdateInput ()
	{
		_uiButton = null;
		if (Input.GetMouseButtonDown (0)) {
			selectButton = GetButtonAtPointer ();
			if (selectButton) {
				selectButton.OnTouchDown ();
			}
		} else if (Input.GetMouseButtonUp (0)) {
			_uiButton = GetButtonAtPointer ();
			if (selectButton) {
				selectButton.OnTouchRelease ();
			}
		}
	}

	Button GetButtonAtPointer ()
	{
		RaycastHit hitInfo;
		Ray ray = GuiController.GetInstance ().GetGuiCam ().ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hitInfo)) {
			return hitInfo.transform.GetComponent<Button> ();
		}
		return null;
	}
}
