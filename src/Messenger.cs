/*
 * Fans one event out to a list of receivers. Each ReciverObject waits its own Delay on a coroutine
 * run by the sender, then calls SendMessage with its Action name. With OneTime set, only the first
 * SendMessages call dispatches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Messenger
{
    public bool OneTime;
	public ReciverObject[] recivers;
  	private bool sended;	
	
	public void SendMessages(MonoBehaviour sender)
	{
		if ((sended == false) || (OneTime == false))
		{
		  for (int i = 0; i < recivers.Length; i++)
	            sender.StartCoroutine(recivers[i].SendWithDelay(sender));
		
		sended = true;
		}
	}
}

[System.Serializable]
public class ReciverObject
{
    public GameObject Reciver;
    public string Action;
    public float Delay;
	
    public IEnumerator SendWithDelay(MonoBehaviour sender)
    {
        yield return new WaitForSeconds(Delay);
		if (Reciver)
          Reciver.SendMessage(Action);
    }
}
