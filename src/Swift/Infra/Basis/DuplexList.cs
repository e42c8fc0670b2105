/*
 * A generic doubly linked list that keeps head, tail and count in step as nodes are added at
 * either end or unlinked from anywhere. Callers walk it by taking a node from GetHead or GetTail
 * and stepping with GetNext or GetPrev. While walking, they can remove the current node with
 * UnlinkNext or UnlinkPrev, which return the neighbour to continue from.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra.NSheet;

namespace Swift.Infra.Basis {
	public class DuplexList<Type> {
		public class Node {
			private Type entity;
			private Node prev;
			private Node next;

			public Node(Type entity) {
				this.entity = entity;
				prev = null;
				next = null;
			}

			public Type Entity {
				get { return entity; }
			}
			public Node  Prev  {
				get { return prev;   }
				set { prev  = value; }
			}
			public Node  Next  {
				get { return next;   }
				set { next  = value; }
			}
		}
		private Node head;
		private Node tail;
		private int count;

		public DuplexList() {
		}

		public void PutHead(Type entity) {
			Node node = new Node(entity);
			node.Prev = null;
			node.Next = head;
			if (head != null) {
				head.Prev = node;
			} else {
				tail = node;
			}
			head = node;
			this.count += 1;
		}
		public void PutTail(Type entity) {
			Node node = new Node(entity);
			node.Prev = tail;
			node.Next = null;
			if (tail != null) {
				tail.Next = node;
			} else {
				head = node;
			}
			tail = node;
			this.count += 1;
		}
		/// <summary>
		/// The node must belong to this list, and nothing checks that. The removed node keeps its
		/// own Prev and Next links. Removing the last remaining node sets both head and tail to
		/// null.
		/// </summary>
		public Node UnlinkNext(Node node) {
			Node prev = node.Prev;
			Node next = node.Next;
			if (node == head) {
				head = next;
			} else {
				prev.Next = next;
			}
			if (node == tail) {
				tail = prev;
			} else {
				next.Prev = prev;
			}
			this.count -= 1;
			return next;
		}
		public Node UnlinkPrev(Node node) {
			Node prev = node.Prev;
			Node next = node.Next;
			if (node == head) {
				head = next;
			} else {
				prev.Next = next;
			}
			if (node == tail) {
				tail = prev;
			} else {
				next.Prev = prev;
			}
			this.count -= 1;
			return prev;
		}
		/// <summary>
		/// Drops only the list's references; nodes that callers still hold keep their links to each
		/// other.
		/// </summary>
		public void Clear() {
			head = null;
			tail = null;
			count = 0;
		}

		public int Count {
			get { return count; }
		}
		public Node GetHead() {
			return head;
		}
		public Node GetTail() {
			return tail;
		}
		public Node GetNext(Node node) {
			return node.Next;
		}
		public Node GetPrev(Node node) {
			return node.Prev;
		}
	}
}
