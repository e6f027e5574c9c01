/*
 * Sets the sorting layer and order of this object's legacy ParticleRenderer and of its particle
 * system's renderer from renderLayer and orderInLayer, once at Start; either one may be absent.
 */
using UnityEngine;

public class S_ParticleRenderSet : MonoBehaviour {
	public e_spriteRenderLayer renderLayer;
	public int orderInLayer;
	
	ParticleRenderer m_pRender;
	
	void Start () {
		m_pRender = gameObject.GetComponent<ParticleRenderer>();
		
		if (m_pRender != null) {
			// ForeGround, BackGround and Default must exist as sorting layer names in the project.
			switch (renderLayer) {
			case e_spriteRenderLayer.FOREGROUND:
				m_pRender.sortingLayerName = "ForeGround";
				break;
			case e_spriteRenderLayer.BACKGROUND:
				m_pRender.sortingLayerName = "BackGround";
				break;
			default:
				m_pRender.sortingLayerName = "Default";
				break;
			}
			
			m_pRender.sortingOrder = orderInLayer;
		}
		
		if (particleSystem != null) {
			switch (renderLayer) {
			case e_spriteRenderLayer.FOREGROUND:
				particleSystem.renderer.sortingLayerName = "ForeGround";
				break;
			case e_spriteRenderLayer.BACKGROUND:
				particleSystem.renderer.sortingLayerName = "BackGround";
				break;
			default:
				particleSystem.renderer.sortingLayerName = "Default";
				break;
			}
			
			particleSystem.renderer.sortingOrder = orderInLayer;
		}
	}
	
}
