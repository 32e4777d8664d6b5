/*
 * Plain data record for one buddy: id, level, three hp/attack/defense sets and a weapon index,
 * each held in an ObscuredTypes wrapper that keeps it encrypted in memory.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuddyClass
{
    public ObscuredInt id;
    public ObscuredInt level;

    public ObscuredDouble hp;
    public ObscuredDouble attack;
    public ObscuredDouble defense;

    public ObscuredDouble baseHp;
    public ObscuredDouble baseAttack;
    public ObscuredDouble baseDefense;

    public ObscuredDouble extraHp;
    public ObscuredDouble extraAttack;
    public ObscuredDouble extraDefense;

    public ObscuredInt weaponIndex;
}
