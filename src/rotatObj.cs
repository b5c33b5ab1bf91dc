/*
 * Spins each obj[i] by x[i], y[i] and z[i] degrees per second, so the three arrays must be at
 * least as long as obj.
 */
using UnityEngine;

[System.Serializable]
public class rotatObj : MonoBehaviour
{
public int [] x;
public int [] y;
public int [] z;
public Transform [] obj;
void Update () 
{
	for(int i = 0; i < obj.Length; i++)
	obj[i].Rotate(x[i]*Time.deltaTime, y[i]*Time.deltaTime, z[i]*Time.deltaTime);
}
}
