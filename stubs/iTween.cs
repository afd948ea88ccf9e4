// Stand-in for the iTween animation plug-in: no tween is run.
using UnityEngine;

public class iTween
{
	public static void Init(GameObject target) { }
}
