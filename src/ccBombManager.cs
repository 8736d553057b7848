/*
 * Spawns a bomb prefab under this object for each Drop, forwards the drop to the bomb, and when it
 * explodes reports its x position and destroys its container.
 */
using UnityEngine;

public class ccBombManager : MonoBehaviour
{
    public GameObject Bomb;

    public System.Action<ccBomb> BombDropped;
    public System.Action<float> BombExploded;

    private int _poolSize;

    public void Drop(Vector3 position, float direction) {
        GameObject bombContainer = Instantiate(Bomb) as GameObject;
        bombContainer.transform.parent = transform;
        ccBomb bomb = bombContainer.GetComponentInChildren<ccBomb>();
        // Start is called directly so the bomb's body, collider and timer exist before Drop runs
        // in this same frame.
        bomb.Start();

        bomb.Exploded += (explodedBomb) => {
            BombExploded.Raise(explodedBomb.transform.position.x);
            Destroy(explodedBomb.Container);
        };

        bomb.Drop(position, direction);
        BombDropped.Raise(bomb);
    }
}
