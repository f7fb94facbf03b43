using UnityEngine;

public class dotProduct : MonoBehaviour {
    public GameObject target;
    
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
        //component directed at the target
        Vector3 directionToTarget = this.target.transform.position - this.transform.position;
        
        //both vector normalized and the dotted
        directionToTarget.Normalize();
        float dot = Vector3.Dot(directionToTarget, this.transform.right.normalized);
    }
}
