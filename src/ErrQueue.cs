/*
 * Keeps error messages in first-in, first-out order; Dequeue on an empty queue throws, so check
 * Count first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ErrQueue : Singleton<ErrQueue> {

	Queue errQueue;

	public ErrQueue()
	{
		errQueue=new Queue();
	}

	
	public void Enqueue(string errMsg)
	{
		errQueue.Enqueue (errMsg);
	}

	
	public string Dequeue()
	{
		return errQueue.Dequeue() as string;
	}

	public int Count()
	{
		return errQueue.Count;
	}
}
