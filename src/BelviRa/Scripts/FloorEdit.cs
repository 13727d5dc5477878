/*
 * Sizes a floor from count blocks of constWidth, both at runtime through ReSet and in the editor,
 * where OnValidate redoes the layout only when count differs from preCount.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class FloorEdit : MonoBehaviour {
	
	[SerializeField] private Transform center;
	[SerializeField] private Transform left;
	[SerializeField] private Transform right;
	
	[SerializeField] private UISprite sprite;
	[SerializeField] private BoxCollider2D box;
	[SerializeField] private BoxCollider2D end;
	[SerializeField] private int preCount;

	[SerializeField] [Range(1, 8)]
	private int count = 1;

	[SerializeField] private float setWidth;
	[SerializeField] private float constWidth = 100f;

	public void ReSet(int size,float x,float y){
		count = size;
		transform.localPositionXY( x, y);
		SetSize();
	}

	private void SetSize(){
		// Example: count 3 gives a width of 300, the box centred at 150, and the end collider and
		// right piece at 290.
		setWidth = constWidth * count;
		float end = setWidth - 10f;
		sprite.width = (int)setWidth;
		box.size = new Vector2(setWidth,20f);
		box.offset = new Vector2(setWidth/2,30);
		this.end .offset = new Vector2(end,-300);
		right .localPositionX( end );
	}

	private void OnValidate() {
		if(count != preCount){
			SetSize();
			preCount = count;
		}
	}
}
