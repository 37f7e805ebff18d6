/*
 * Holds a target Transform; its constructor, Start and Update are empty.
 */
using UnityEngine;

public class TestCode : MonoBehaviour
{
	public Transform target;

	void Start ()
	{
	}

	public TestCode ()
	{
	}

	void Update ()
	{
	}
}
