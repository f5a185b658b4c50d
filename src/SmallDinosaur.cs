/*
 * A Dinosaur subtype whose Start and Update are empty.
 */
using UnityEngine;

public class SmallDinosaur : Dinosaur
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
