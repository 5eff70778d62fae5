/*
 * One second after being spawned, this marker drops an IceStoneBoss 0.8 above itself and 0.23 to
 * one side, sends it Left or Right toward the other side, then despawns.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class IceStoneTarget : MonoBehaviour
{
    private Transform thisTrans;
  
    private Transform iceStonePrefab;
    private Transform iceStoneInstance;

    public void Awake()
    {
        thisTrans = (Transform)GetComponent(typeof(Transform));
     }
	
    public void Start () 
	{
	}
	
	public void Update () 
	{
	}

    public IEnumerator OnSpawned() 
	{


        //?ä?aUö±¾?¸?¨Kª«OI?¨?¿ï?a
        iceStonePrefab = PoolManager.Pools["GamePool"].prefabs["IceStoneBoss"];

        yield return new WaitForSeconds(1f);
        // 1 or 2. With the marker at (0,0,0), 1 gives a stone at (0.23,0.8,0) sent Left, and 2
        // gives one at (-0.23,0.8,0) sent Right.
        int i = Random.Range(1, 3);
        // 50% ?¨?¿ï?Ost??
        if (i == 1)
        {
            //?Ú?????
            iceStoneInstance = PoolManager.Pools["GamePool"].Spawn(iceStonePrefab, new Vector3(thisTrans.position.x + 0.23f, thisTrans.position.y+0.8f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            //?3×o?a×??
            iceStoneInstance.SendMessage("Left", SendMessageOptions.DontRequireReceiver);
            // The stone reads this x scale of -1 on impact and sets its IceBreak to (1,1,1).
            int radom = -1;
            Vector3 scale = iceStoneInstance.localScale;
            scale.x = radom;
            iceStoneInstance.localScale = scale;
        }
        // 50% ?¨?¿ï?Os?ú?
        else
        {
            //?Ú?????
            iceStoneInstance = PoolManager.Pools["GamePool"].Spawn(iceStonePrefab, new Vector3(thisTrans.position.x - 0.23f, thisTrans.position.y+0.8f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            //?3×o?a×??
            iceStoneInstance.SendMessage("Right", SendMessageOptions.DontRequireReceiver);
            int radom = 1;
            Vector3 scale = iceStoneInstance.localScale;
            scale.x = radom;
            iceStoneInstance.localScale = scale;
        }

        // The marker is returned to GamePool only after its stone is spawned and set moving.
        PoolManager.Pools["GamePool"].Despawn(thisTrans);
    }


    public void Main()
    {
    }

}
