/*
 * Holds scene-wide tuning values in one component, reached through the static Instance set in
 * Awake, along with the ExplosionSettings data class. Destructible settings are serialized as a
 * dictionary wrapper and read through the destrSettings property. Billboard materials are picked
 * at random per type.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalSettings : MonoBehaviour
{
    public static GlobalSettings Instance;

    public float maxVelocityFrw;
    public float maxVelocityBcw;

    public bool fillWithPlaceholder;

    public Material[] billboardRoad;
    public Material[] billboardTown;

    public ExplosionSettings explosionSettings;
    public ExplosionSettings gasolineExplosionSettings;

    [SerializeField]
    EnumDestrSettingsDictionary destrSettingsStore = SerializableDictionary<DestructableType, DestructableSettings>.New<EnumDestrSettingsDictionary>();
    Dictionary<DestructableType, DestructableSettings> destrSettings { get => destrSettingsStore.dictionary; }

    public float counterAnimateTime;

    public float gasolineExplosionRadius;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    public DestructableSettings GetDestructableSettings(DestructableType destrType)
    {
        // Unknown yields null; any other type missing from the dictionary makes the indexer throw
        // KeyNotFoundException.
        if (destrType == DestructableType.Unknown)
            return null;

        return destrSettings[destrType];
    }

    public Material BillBoardMaterial(BillboardType billboard)
    {
        // Random.Range with int arguments excludes the upper bound, so every element can be
        // picked; an empty array gives an index error.
        if (billboard == BillboardType.Road)
            return billboardRoad[Random.Range(0, billboardRoad.Length)];

        // Every type other than Road takes a town material.
        return billboardTown[Random.Range(0, billboardTown.Length)];
    }
}

[System.Serializable]
public class ExplosionSettings
{
    public float force;
    public float radius;
    public float radiusBig;
    public float radiusCar;
    public float upForce;
}
