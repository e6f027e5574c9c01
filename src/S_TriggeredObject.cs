/*
 * Base for interactable entities: it caches the shared hero at Start and offers overridable
 * trigger hooks that do nothing by default.
 */
using UnityEngine;

public class S_TriggeredObject : S_GameEntity {

	protected S_HeroBart m_heroBart;
	protected S_HERO m_hero;

	protected override void Start() {
		base.Start();
		m_heroBart = S_HeroBart.S;
	}

	public virtual void DoTrigger() {

	}

	public virtual s_BuildingDetail GetBuildingDetail() {
		return null;
	}

	public virtual void heroTriggerExit() {
		
	}
}
