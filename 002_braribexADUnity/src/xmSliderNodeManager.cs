/*
 * Highlights one page indicator in a row: the node at the given index is enabled and every other
 * node is disabled. Awake starts at index 0, and an index out of range leaves all nodes off.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmSliderNodeManager : MonoBehaviour {

	// save nodes
	public xmSliderNode[] m_Nodes;

	private void Awake(){
		SetNodeIndex(0);
	}

	public void SetNodeIndex(int index){
		ShowNodes(index);
	}

	// show
	private void ShowNodes(int index){
		for( int i = 0; i < m_Nodes.Length; i++){
			if(i == index){
				m_Nodes[i].SetNode(true);
			}else{
				m_Nodes[i].SetNode(false);
			}
		}
	}
}
