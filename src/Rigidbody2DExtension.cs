using UnityEngine;

public static class Rigidbody2DExtension
{
 
    // Applies an explosion force to a Rigidbody 
 
    public static void AddExplosionForce (this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
     {
            // Points from the explosion to the body, so the force pushes away from the centre.
            var dir = (body.transform.position - explosionPosition);
            // Linear falloff: at distance 2 with radius 4 this is 0.5. Beyond the radius it turns
            // negative and pulls the body inward; at zero distance the direction normalizes to
            // zero.
            float wearoff = 1 - (dir.magnitude / explosionRadius);
            body.AddForce(dir.normalized * explosionForce * wearoff);
     }
 

    // Applies an explosion force to a Rigidbody based on a position, plus an upward force weakened by the uplift modifier
 
    public static void AddExplosionForce (this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
     {
            var dir = (body.transform.position - explosionPosition);
            float wearoff = 1 - (dir.magnitude / explosionRadius);
            Vector3 basevel = dir.normalized * explosionForce * wearoff;
              
            body.AddForce(basevel);
              
            // Depends only on the modifier and radius, not on the body's distance: modifier 1 with
            // radius 4 gives 0.75 of the force upward.
            float upliftWearoff = 1 - upliftModifier / explosionRadius;
              Vector3 upliftVel = Vector2.up * explosionForce * upliftWearoff;
              
              body.AddForce(upliftVel);
     }
}
