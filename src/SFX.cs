/*
 * A pooled one-shot sound emitter: Play moves it to a position, activates it and plays a clip with
 * a random pitch between 0.9 and 1.1. The first overload switches the object off again after the
 * clip length; the second does not, and sets full volume for uncompressed clips or the shared
 * sfxVolume for compressed ones. An uncompressed play clears compress, which blocks further
 * second-overload plays until a first-overload play sets it again. While compress is set during
 * game over, Update keeps the volume at sfxVolume.
 */
using UnityEngine;
using System.Collections;

public class SFX : MonoBehaviour
{
    private AudioSource myAudio;
    private AudioHandler masterAudio;
    private Transform myTrans;
    private GameObject myObj;
    private bool compress = true;

    void Awake()
    {
        myAudio = audio;
        myTrans = transform;
        myObj = this.gameObject;
        masterAudio = AudioHandler.Instance;
    }

    void Update()
    {
        if(compress && GameController.controller.GameOver)
        {
            myAudio.volume = masterAudio.sfxVolume;
        }
    }

    public void SetVolume(float volume)
    {
        myAudio.volume = volume;
    }

    /// <summary>
    /// An active object counts as busy, since Play activates it and DeActivate switches it off
    /// after the clip.
    /// </summary>
    public bool GetIsActive()
    {
        if(myObj == null){ myObj = this.gameObject; }
        if(myObj.activeSelf){
            return true;
        }else{
            return false;
        }
    }

    public void Play(AudioClip clip, Vector3 position, int priority = 128)
    {
        if(!GameController.controller.GameOver)
        {
            if(myObj == null){ myObj = this.gameObject; }
            myObj.SetActive(true);
            StartCoroutine(DeActivate(clip.length));
            myTrans.position = position;
            myAudio.PlayOneShot(clip);
            myAudio.pitch = Random.Range(0.9f, 1.1f);
            myAudio.priority = priority;
            compress = true;
        }
    }

    public void Play(AudioClip clip, Vector3 position, bool isCompressed, int priority = 128)
    {
        if(!GameController.controller.GameOver && compress)
        {
            if(myObj == null){ myObj = this.gameObject; }
            myObj.SetActive(true);
            myTrans.position = position;
            myAudio.PlayOneShot(clip);

            if(!isCompressed){
                myAudio.volume = 1.0f;
                compress = false;
            }else{
                myAudio.volume = masterAudio.sfxVolume;
                compress = true;
            }

            myAudio.pitch = Random.Range(0.9f, 1.1f);
            myAudio.priority = priority;
        }
    }

    IEnumerator DeActivate(float time)
    {
        yield return new WaitForSeconds(time);
        myObj.SetActive(false);
    }
}
