using UnityEngine;

/// <summary>
/// The scrolled frog list: a press that moves drags the list up and down; a press that is let go
/// without moving is a click on the button under it. The list scrolls only while it is the shop's menu in use.
/// </summary>
public class ScrolledInput : MonoBehaviour
{
	private const float scrollStartDistance = 10f; // in pixels: a press that moves less is still a tap

	public static bool hasScrolled { get; private set; }	// the press moved the list
	public static bool hasntScrolled { get; private set; }	// the press was let go without moving

	public ShopScript shop;

	private bool pressing = false;
	private Vector3 pressStart;
	private float listYAtPressStart;
	private float topY;
	private float scrollLength = 0f;

	void Start () {
		topY = transform.position.y;

		// the list scrolls until its lowest row reaches the top
		foreach (Transform child in transform) {
			scrollLength = Mathf.Max(scrollLength, -child.localPosition.y * transform.lossyScale.y);
		}
	}

	void Update () {
		if (shop.currentMenu != ShopScript.MenuMode.SHOP) {
			pressing = false;
			return;
		}

		if (Input.GetMouseButtonDown(0)) {
			pressing = true;
			hasScrolled = false;
			hasntScrolled = false;
			pressStart = Input.mousePosition;
			listYAtPressStart = transform.position.y;
		}

		if (!pressing) {
			return;
		}

		if (Vector3.Distance(Input.mousePosition, pressStart) > scrollStartDistance) {
			hasScrolled = true;
		}

		if (hasScrolled) {
			float dragY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - Camera.main.ScreenToWorldPoint(pressStart).y;
			HelpUnity.SetY(transform, Mathf.Min(Mathf.Max(listYAtPressStart + dragY, topY), topY + scrollLength), false);
		}

		if (Input.GetMouseButtonUp(0)) {
			pressing = false;
			hasntScrolled = !hasScrolled;
		}
	}

	// a click counts once the press is let go without scrolling
	public static bool TryClick() {
		return hasntScrolled;
	}

	// the click is handled: the press is used up
	public static void OnClick() {
		hasntScrolled = false;
	}
}
