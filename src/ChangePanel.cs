/*
 * Switches between two panels by reading buttonDown every frame: 0 keeps a guardian panel child
 * alive, 1 keeps a diamond panel, and any other value changes nothing. Only when the wanted panel
 * is missing does it swap the tab icons, destroy the other panel and spawn the wanted one under
 * this transform. So if something else destroys the current panel, it is respawned on the next
 * frame.
 */
using UnityEngine;

public class ChangePanel : MonoBehaviour {	

	private GameObject guardianPanel;
	private GameObject guardianPanelTemp;
	private GameObject diamondPanel;
	private GameObject diamondPanelTemp;
	public int buttonDown;
	public GameObject iconGuardian;
	public GameObject iconDiamond;

	private void Start () {
		guardianPanel = Resources.Load<GameObject>("Others/UI Guardian");
		diamondPanel = Resources.Load<GameObject>("Others/UI Diamond");
	}

	private void Update () {
		if(buttonDown == 0){
			if(guardianPanelTemp == null){
				iconGuardian.SetActive(false);
				iconDiamond.SetActive(true);
				
				if(diamondPanelTemp != null){
					Destroy(diamondPanelTemp);
				}
			
				guardianPanelTemp = Instantiate(guardianPanel, transform.position, Quaternion.identity) as GameObject;
				guardianPanelTemp.transform.parent = transform;
			}
		}

		if(buttonDown == 1){
			if(diamondPanelTemp == null){
				iconGuardian.SetActive(true);
				iconDiamond.SetActive(false);
				
				if(guardianPanelTemp != null){
					Destroy(guardianPanelTemp);
				}
			
				diamondPanelTemp = Instantiate(diamondPanel, transform.position, Quaternion.identity) as GameObject;
				diamondPanelTemp.transform.parent = transform;
			}
		}
	}
}
