/*
 * Moves a dog on a NavMeshAgent between random points in five rectangular areas of the town, and
 * removes it when the player touches it. A per-day flag in ObscuredPrefs keeps a caught dog away:
 * Start clears the flag when CyberLastDay is not today, and destroys the dog at once if the flag
 * is still 1.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.AI;

public class Dog_Cyber : MonoBehaviour
{
    ObscuredInt cyberDogCaught;

    public MiniTownManager miniTownManager;

    private Transform petTransform;
    private Animator m_Animator;
    private NavMeshAgent m_Agent;
    private ObscuredInt currentDay;
    private ObscuredInt lastDay;

    void Start()
    {
        petTransform = transform;
        m_Animator = GetComponent<Animator>();
        m_Animator.SetBool("Moving", true);
        m_Agent = GetComponent<NavMeshAgent>();
        m_Agent.destination = petTransform.position;

        cyberDogCaught = ObscuredPrefs.GetInt("CyberDogCaught");
        currentDay = (DateTime.Today - DateTime.MinValue).Days;
        lastDay = ObscuredPrefs.GetInt("CyberLastDay");
        if (currentDay != lastDay)
        {
            cyberDogCaught = 0;
            ObscuredPrefs.SetInt("CyberDogCaught", 0);
            ObscuredPrefs.SetInt("CyberLastDay", currentDay);
        }

        if (cyberDogCaught == 1)
        {
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        if (m_Agent.remainingDistance < 1.0f)
        {
            // The int overload of Random.Range excludes 5, so each of the five areas has equal
            // odds whenever the agent comes within 1 unit of its goal; y is always 0.
            int randomDestination = UnityEngine.Random.Range(0, 5);
            if (randomDestination == 0)
            {
                m_Agent.destination = new Vector3(UnityEngine.Random.Range(-39.0f, 34.0f), 0.0f, UnityEngine.Random.Range(113.0f, 121.5f));
            }
            else
            if (randomDestination == 1)
            {
                m_Agent.destination = new Vector3(UnityEngine.Random.Range(-39.0f, 34.0f), 0.0f, UnityEngine.Random.Range(77.0f, 79.0f));
            }
            else
            if (randomDestination == 2)
            {
                m_Agent.destination = new Vector3(UnityEngine.Random.Range(-39.0f, 34.0f), 0.0f, UnityEngine.Random.Range(17.0f, 19.0f));
            }
            else
            if (randomDestination == 3)
            {
                m_Agent.destination = new Vector3(UnityEngine.Random.Range(-5.0f, 34.0f), 0.0f, UnityEngine.Random.Range(-17.0f, -21.0f));
            }
            else
            if (randomDestination == 4)
            {
                m_Agent.destination = new Vector3(UnityEngine.Random.Range(-5.0f, 4.0f), 0.0f, UnityEngine.Random.Range(-41.0f, 124.0f));
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // miniTownManager is told about the catch before the dog is removed for the rest of
            // the scene.
            miniTownManager.Cyber_Dog_Caught();
            Destroy(this.gameObject);
        }
    }
}
