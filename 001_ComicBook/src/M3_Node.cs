/*
 * Node data: two child slots, a parent link, two connector transforms and a correct flag.
 */
using UnityEngine;

public class M3_Node : MonoBehaviour
{
	public Transform rightConector, leftConector;
	public bool correct;
	
	public M3_Node[] directChildren = new M3_Node[2];
	public M3_Node parentLeaf;
	
}
