/*
 * Lets a drag move the player's object along one axis at a time. Update finds the player's
 * rigidbody lazily. The drag start records the pointer position and its screen offset from the
 * player. Each drag event then moves the object horizontally or vertically toward the pointer,
 * depending on the drag's direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BoxCollider2D))]
public class TouchInput : MonoBehaviour, IBeginDragHandler, IDragHandler
{
	Vector3 screenPoint;
	Vector3 initialPosition;
	Rigidbody rb;
	private Vector2 offset;
	public float speed = 20;

	private Vector2 startPos = Vector2.zero;

	void Update()
	{

		// The search repeats each frame until a PlayerController exists. The drag handlers need
		// rb, so a player must be found before a drag starts.
		if( rb == null )
		{
			var player = FindObjectOfType<PlayerController>();
			if (player)
			{
				rb = player.GetComponent<Rigidbody>();
			}

		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		startPos = eventData.position;
		// Keeps the gap on screen between player and pointer so the drag moves it without snapping.
		screenPoint = Camera.main.WorldToScreenPoint(rb.transform.position);
		offset.x = screenPoint.x - Input.mousePosition.x;
		offset.y = screenPoint.y - Input.mousePosition.y;

	}

	public void OnDrag(PointerEventData eventData)
	{
		// Reusing the z from the drag start keeps the target at the player's depth from the
		// camera.
		var target = Camera.main.ScreenToWorldPoint(new Vector3(offset.x + Input.mousePosition.x, offset.y + Input.mousePosition.y, screenPoint.z));
		var newDir = eventData.position - startPos;
		newDir.Normalize();
		Debug.Log(newDir);
		// The direction is the whole drag since it started, normalised. For example, (0.96, 0.28)
		// has |y| below 0.5, so only x follows the pointer. Near-diagonal drags such as (0.707,
		// 0.707) move neither axis.
		if (newDir.x > 0 || newDir.x < 0)
		{
			if (newDir.y > -0.5f && newDir.y < 0.5) //horizontal movement
			{
				rb.transform.position = new Vector3(target.x, rb.transform.position.y, rb.transform.position.z);
			}
		}
		if (newDir.y > 0 || newDir.y < 0)
		{
			if (newDir.x > -0.5f && newDir.x < 0.5f) //vertical movement
			{
				rb.transform.position = new Vector3(rb.transform.position.x, target.y, rb.transform.position.z);
			}
		}
	}
}
