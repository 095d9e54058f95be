// Stand-in for NGUI (UI library): UICenterOnClick, centres the scroll panel on the clicked grid item.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour {
	// The item sits in a UIGrid whose parent is the scroll panel. The panel is moved along the grid's
	// axis so the item lands on the panel's parent origin, the centre of the view.
	void OnClick() {
		Transform grid = transform.parent;
		Transform panel = grid.parent;
		Vector3 item = grid.localPosition + Vector3.Scale(grid.localScale, transform.localPosition);

		Vector3 position = panel.localPosition;
		UIGrid uiGrid = grid.GetComponent<UIGrid>();
		if (uiGrid != null && uiGrid.arrangement == UIGrid.Arrangement.Vertical) {
			position.y = -item.y;
		} else {
			position.x = -item.x;
		}
		panel.localPosition = position;
	}
}
