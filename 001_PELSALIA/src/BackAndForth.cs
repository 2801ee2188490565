/*
 * Moves the object's local position back and forth around where it was on enable, by delta times
 * the sine of time, and restores that position on disable.
 */
using UnityEngine;

public class BackAndForth : MonoBehaviour
{
	public Vector3 delta = Vector3.one* 1.5f;
	public float speed = 2;
	
	float _amount;
	Vector3 _startPosition;

	void OnEnable()
	{
		_startPosition = transform.localPosition;
	}

	void OnDisable()
	{
		transform.localPosition = _startPosition;
	}

	void Update()
	{
		_amount = Mathf.Sin(Time.time * speed);
		transform.localPosition = _startPosition + delta * _amount;
	}
}
