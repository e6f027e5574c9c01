/*
 * Destructable child whose owning hero comes from its parent transform.
 */
using UnityEngine;

public class S_HeroChildDestructable : S_HeroDestructable {
    protected override void Start()
    {
        base.Start();

        thisHero = transform.parent.GetComponent<S_HERO>();

    }

}
