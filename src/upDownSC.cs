/*
 * Each frame, while the tower script has a target, eases obj's height toward 0.9 below that unit's
 * targetObj, covering roughly deltaTime of the remaining gap.
 */
using System;
using UnityEngine;

[Serializable]
public class upDownSC : MonoBehaviour
{
    public towerSC towerScirpt;

    public Transform obj;

    public upDownSC()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (towerScirpt.target) {
            float height = Mathf.Lerp(obj.position.y, ((unitSC) towerScirpt.target.GetComponent(typeof(unitSC))).targetObj.position.y - 0.9f, 1 * Time.deltaTime);
            Vector3 position = obj.position;
            position.y = height;
            obj.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
