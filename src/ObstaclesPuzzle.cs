/*
 * Damages creep units that enter this object's trigger, at most once per unit while the obstacle
 * stays enabled. OnTriggerEnter records the unit's instanceID and starts ShockDamage. ShockDamage
 * jolts the unit up and down for about one second, restores its height and then calls ApplyDamage.
 * The IDs are cleared on disable, so a re-enabled obstacle can hit the same units again.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TDTK;
using UnityEngine;

public class ObstaclesPuzzle : MonoBehaviour
{
    public GameObject linePrefab;

    public Transform Colum1;
    public Transform Colum2;

    /// <summary>
    /// Instance IDs of units already hit; checked before a shock starts so each unit gets only one
    /// coroutine, even if it re-enters.
    /// </summary>
    private List<int> listUnitIDDamaged = new List<int>();

    public float damage;
    public float timeDelay;

    Dictionary<Unit, bool> listCoroutine;

    public GameObject hitEffect;

    public float destroyHitDuration = 1.5f;

    void Start()
    {
        if (hitEffect != null)
        {
            ObjectPoolManager.New(hitEffect, 2);
        }
    }

    void Init()
    {
        GameObject line = Instantiate(linePrefab, Vector3.zero, Quaternion.identity);
        LineRenderer lrRender = line.GetComponent<LineRenderer>();
        Vector3 heightOffset = new Vector3(0, 0.8f, 0);
        lrRender.SetPosition(0, Colum1.position + heightOffset);
        lrRender.SetPosition(1, Colum2.position + heightOffset);

        lrRender.transform.SetParent(transform);
    }

    private void OnDisable()
    {
        listUnitIDDamaged.Clear();

    }

    protected void OnTriggerEnter(Collider other)
    {
        var unit = other.GetComponent<Unit>();


        if (unit != null && unit.IsCreep() && !listUnitIDDamaged.Contains(unit.instanceID))
        {
            StartCoroutine(ShockDamage(unit));
            listUnitIDDamaged.Add(unit.instanceID);
        }
    }
    IEnumerator ShockDamage(Unit unit)
    {
        float time = 0;
        // The position is captured once and written back every frame, so the unit is held at its
        // entry x and z for the whole shake.
        var tempPos = unit.transform.position;
        float deltaShake = 0.3f;

        int turn = 1;
        float rootY = tempPos.y;

        if (hitEffect != null)
        {
            unit.ApplyEffectShoot(unit, hitEffect, tempPos, unit.transform.rotation, destroyHitDuration);
        }

        while (time < 1)
        {
            yield return null;
            time += Time.deltaTime;
            // A new offset between 0.2 and 0.3 is picked only on up frames, and the down frame
            // reuses it, for example +0.25 then -0.25, so y comes back to its base every two
            // frames.
            deltaShake = turn == 1 ? MathUtils.Range(0.2f, 0.3f) : deltaShake;

            tempPos.y += turn * deltaShake;
            turn *= -1;

            unit.transform.position = tempPos;
        }

        // Restores the exact starting height, because the loop can end right after an up frame.
        tempPos.y = rootY;
        unit.transform.position = tempPos;
        ApplyDamage(unit);
    }

    protected void OnTriggerExit(Collider other)
    {
        var unit = other.GetComponent<Unit>();
        if (unit != null && unit.IsCreep())
        {
        }
    }

    void ApplyDamage(Unit unit)
    {
        // The unit may have been destroyed during the second-long shake.
        if (unit.IsDestroyed())
        {
            return;
        }
        unit.ApplyDamage(damage);
    }
}
