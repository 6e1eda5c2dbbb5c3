/*
 * Raises the "Background" animation speed by 0.05 every two seconds, starting from 1, and
 * reschedules itself until the speed reaches 5, which takes about 80 steps or roughly 160 seconds.
 * Update stores speed × frame time × 2 as the latest frame's distance, which GetMeterScale
 * returns.
 */
using UnityEngine;
using System.Collections;

public class MapScroll : MonoBehaviour
{
    float meterScale;

    float speed = 1;
    float speedScale = 0.05f;

    IEnumerator SpeedUpdate()
    {
        yield return new WaitForSeconds(2.0f); //2초마다 속도를 증가시킬 예정

        speed += speedScale;
        print("speed " + speed);

        animation["Background"].speed = speed;
        if (speed < 5)
            StartCoroutine(SpeedUpdate());
    }

    void Start()
    {
        StartCoroutine(SpeedUpdate());
    }

    public float GetMeterScale()
    {
        return meterScale;
    }

    void Update()
    {
        meterScale = (speed * Time.deltaTime * 2);
    }
}
