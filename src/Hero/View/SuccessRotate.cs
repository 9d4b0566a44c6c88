/*
 * Spins its object about the z axis by a negative angle of 80 degrees per second, scaled by frame
 * time so the speed does not depend on frame rate.
 */
using Zenlavio.Hero.View;
using UnityEngine;

namespace Zenlavio.Hero.View
{
public class SuccessRotate : MonoBehaviour
{
	void Update () 
	{
		transform.Rotate(Vector3.forward, -Time.deltaTime * 80);
	}
}
}
