/*
 * Keeps a binary tree in one ArrayList: a node's id is its index, and each BinaryNode stores a
 * value plus the ids of its left child, right child and parent, with -1 meaning none. Both
 * constructors put the root at id 0, and the Add methods append a node and link it both ways.
 * removeNode deletes a subtree, setLeftChildNode and setRightChildNode move a node under a new
 * parent, and preOrderTraversal joins the string values in the order node, left, right.
 */
using UnityEngine;
using System.Collections;

public class BinaryNode
{
    /// <summary>
    /// Untyped here, but preOrderTraversal casts it to string, so a tree it walks must hold strings
    /// or null.
    /// </summary>
    private  object value; 
	private  int leftChildID = -1;
	private  int rightChildID = -1;
	private  int parentID = -1;

	public void setLeftChildId( int nodeId ) {
		leftChildID = nodeId;
	}
	
	public int getLeftChildId() {
		return leftChildID;
	}
	
	public void setRightChildId( int nodeId) {
		rightChildID = nodeId;
	}
	
	public int getRightChildId() {
		return rightChildID;
	}

	public void setParentId( int nodeId) {
		parentID = nodeId;
	}
	
	public int getParentId() {
		return parentID;
	}

	public void setValue( object val ) {
		value = val;
	}
	
	public object getValue() {
		return value;
	}
}

public class BinaryTree
{
	private ArrayList nodes = new ArrayList();

	public BinaryTree() {
		BinaryNode root = new BinaryNode();
		nodes.Add(root);
	}

	public BinaryTree( object val ) {
		BinaryNode root = new BinaryNode();
		root.setValue(val);
		nodes.Add(root);
	}

	public int AddLeftNode( object val, int parentId ) {
		BinaryNode node = new BinaryNode();
		node.setValue(val);
		node.setParentId(parentId);
		// ArrayList.Add returns the new index, so ids count up from 1 after the root:
		// AddLeftNode(x, 0) then AddRightNode(y, 0) give ids 1 and 2.
		int nodeId = nodes.Add(node);
		((BinaryNode)nodes[parentId]).setLeftChildId(nodeId);
		return nodeId;
	}

	public int AddRightNode( object val, int parentId ) {
		BinaryNode node = new BinaryNode();
		node.setValue(val);
		node.setParentId(parentId);
		int nodeId = nodes.Add(node);
		((BinaryNode)nodes[parentId]).setRightChildId(nodeId);
		return nodeId;
	}

	public object getNodeValue( int nodeId ) {
		return ((BinaryNode)nodes[nodeId]).getValue();
	}

	public void setNodeValue( int nodeId, object val ) {
		((BinaryNode)nodes[nodeId]).setValue(val);
	}

	/// <summary>
	/// Children go first, depth-first; each child's call clears its own link in this node, and then
	/// this node clears its link in its parent.
	/// </summary>
	public void removeNode( int nodeId ) {
		if (((BinaryNode)nodes[nodeId]).getLeftChildId() != -1) {
			removeNode(((BinaryNode)nodes[nodeId]).getLeftChildId());
		}
		if (((BinaryNode)nodes[nodeId]).getRightChildId() != -1) {
			removeNode(((BinaryNode)nodes[nodeId]).getRightChildId());
		}

		int parentId = ((BinaryNode)nodes[nodeId]).getParentId();
		if (((BinaryNode)nodes[parentId]).getLeftChildId() == nodeId) {
			((BinaryNode)nodes[parentId]).setLeftChildId(-1);
		}
		if (((BinaryNode)nodes[parentId]).getRightChildId() == nodeId) {
			((BinaryNode)nodes[parentId]).setRightChildId(-1);
		}
		// The slot is emptied, not removed, so the ids of later nodes stay as they were.
		nodes[nodeId] = null;
	}

	/// <summary>
	/// Unlinks childId from whichever side of its old parent held it, then hangs it on nodeId's
	/// left; nodeId's old left child is not unlinked.
	/// </summary>
	public void setLeftChildNode( int nodeId, int childId ) {
		int oldParentId = ((BinaryNode)nodes[childId]).getParentId();
		if (((BinaryNode)nodes[oldParentId]).getLeftChildId() == childId) {
			((BinaryNode)nodes[oldParentId]).setLeftChildId(-1);
		}
		if (((BinaryNode)nodes[oldParentId]).getRightChildId() == childId) {
			((BinaryNode)nodes[oldParentId]).setRightChildId(-1);
		}
		((BinaryNode)nodes[nodeId]).setLeftChildId(childId);
		((BinaryNode)nodes[childId]).setParentId(nodeId);
	}

	public void setRightChildNode( int nodeId, int childId ) {
		int oldParentId = ((BinaryNode)nodes[childId]).getParentId();
		if (((BinaryNode)nodes[oldParentId]).getLeftChildId() == childId) {
			((BinaryNode)nodes[oldParentId]).setLeftChildId(-1);
		}
		if (((BinaryNode)nodes[oldParentId]).getRightChildId() == childId) {
			((BinaryNode)nodes[oldParentId]).setRightChildId(-1);
		}
		((BinaryNode)nodes[nodeId]).setRightChildId(childId);
		((BinaryNode)nodes[childId]).setParentId(nodeId);
	}

	/// <summary>
	/// Example: root R with left a and right b gives Rab; a null value adds nothing.
	/// </summary>
	public string preOrderTraversal( int nodeId ) {
		string str = string.Empty;
		str += (string)((BinaryNode)nodes[nodeId]).getValue();

		if (((BinaryNode)nodes[nodeId]).getLeftChildId() != -1) {
			str += preOrderTraversal(((BinaryNode)nodes[nodeId]).getLeftChildId());
		}
		if (((BinaryNode)nodes[nodeId]).getRightChildId() != -1) {
			str += preOrderTraversal(((BinaryNode)nodes[nodeId]).getRightChildId());
		}
		return str;
	}
}
