/*
 * Each public method switches on one assigned stage object. None of them switches anything off.
 */
using UnityEngine;

public class EvilFountain : MonoBehaviour 
{
	public GameObject stage1;
	public GameObject stage2;
	public GameObject stage3;

	public void Stage1()
	{
		stage1.SetActive(true);
	}
	public void Stage2()
	{
		stage2.SetActive(true);
	}
	public void Stage3()
	{
		stage3.SetActive(true);
	}
}
