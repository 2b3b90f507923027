/*
 * Destroys its own GameObject once accumulated frame time passes a positive keepTime; zero or less
 * keeps it.
 */
using UnityEngine;

public class SelfDestory : MonoBehaviour {

    private float time = 0;
    public float keepTime = 0;
	void Start () {
	
	}
	void Update () {
        time+= Time.deltaTime;
        if (keepTime > 0 && time > keepTime)
        {
            GameObject.Destroy(this.gameObject);
        }
	}
}
