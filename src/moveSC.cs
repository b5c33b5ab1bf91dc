/*
 * Component whose Start, Update and Main methods are all empty, so it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class moveSC : MonoBehaviour
{
	public moveSC ()
	{
	}

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
