using System;
using UnityEngine;
using Object = UnityEngine.Object;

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
        // The target is assumed to carry a unitSC with targetObj set.
        if (towerScirpt.target) {
            // Each frame obj's height is eased toward 0.9 below the target unit's targetObj,
            // covering about deltaTime of the gap, so it follows smoothly instead of snapping.
            float num = Mathf.Lerp(obj.position.y, (((unitSC) ((unitSC) towerScirpt.target.GetComponent(typeof(unitSC)))).targetObj.position.y - 0.9f), 1 * Time.deltaTime);
            Vector3 position = obj.position;
            float x;
            Vector3 vector2 = position;
            vector2.y = x = num;
            Vector3 local2;
            obj.position = local2 = vector2;
        }
    }

    public virtual void Main()
    {
    }
}
