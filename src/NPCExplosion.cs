/*
 * Handles an NPC car blowing up. It reads the car's type, adds one coin and blast tallies by type
 * and colour, and lets money and psycho vans run their own explode event. It then returns the car
 * to the pool and, if asked, places a pooled explosion effect. The returned data carries the
 * position and the smokeless and gasoline flags for the caller.
 */
using UnityEngine;

public class NPCExplosion : MonoBehaviour {

    public ExplosionData ExplodeNPC(bool instantialeExplosion = false) {
        NPCType npcType = GetComponent<NPCInfo>().npc;

        // The position is read before the car is released to the pool.
        Vector3 explosionPosition = transform.position;

        //No explosion for not existing model of NPCType.Train
        if (npcType == NPCType.Train) {
            // Trains are only hidden: they get no coins, tallies or effects, and they are not
            // released to the pool.
            gameObject.SetActive(false);
            return new ExplosionData(explosionPosition, false, false); 
        }

        bool smokeless = npcType == NPCType.MoneyVan;
        bool gasolineTruck = npcType == NPCType.GasolineTruck;

        CoinsManager.Instance.Add(1, MoneySource.CarExplosion);

        TallyEvents.Instance.Run(Tally.BlastNPC, 1);
        if (npcType == NPCType.Bus) {
            TallyEvents.Instance.Run(Tally.BlastBus, 1);
        }
        if (npcType == NPCType.MoneyVan || npcType == NPCType.PsychoVan) {
            // Money and psycho vans must carry an ISpecialNPCEvent component, because OnExplode is
            // called here without a null check.
            GetComponent<ISpecialNPCEvent>().OnExplode();
        }

        TallyColor();

        GetComponent<NPCLifeCycle>().ReleaseToPool(); //Clear after self

        if (instantialeExplosion) {
            // Types without a case place no effect.
            MakeExplosion(npcType);
        }

        return new ExplosionData(explosionPosition, smokeless, gasolineTruck); 
    }

    void MakeExplosion(NPCType npcType) {
        switch (npcType) {
            case NPCType.Normal:
            case NPCType.Big:
            case NPCType.Bus:
            case NPCType.PsychoVan:
                ExplosionPool.Pool.PlaceExplosion(ExplosionType.Regular, transform.position, false);
                break;

            case NPCType.MoneyVan:
                ExplosionPool.Pool.PlaceExplosion(ExplosionType.Smokeless, transform.position, false);
                break;

            case NPCType.GasolineTruck:
                ExplosionPool.Pool.PlaceExplosion(ExplosionType.Gasoline, transform.position, false);
                break;
        }
    }

    void TallyColor() {
        NPCMeshSelector mesh = GetComponent<NPCMeshSelector>();
        // Cars without a mesh selector add no colour tally, and NoColor adds none either.
        if (mesh == null) return;

        switch (mesh.color) {
            case CarColor.NoColor:
                break;
            case CarColor.Black:
                TallyEvents.Instance.Run(Tally.BlastNPC_Black, 1);
                break;
            case CarColor.Brown:
                TallyEvents.Instance.Run(Tally.BlastNPC_Brown, 1);
                break;
            case CarColor.Blue:
                TallyEvents.Instance.Run(Tally.BlastNPC_Blue, 1);
                break;
            case CarColor.Purple:
                TallyEvents.Instance.Run(Tally.BlastNPC_Purple, 1);
                break;
            case CarColor.Red:
                TallyEvents.Instance.Run(Tally.BlastNPC_Red, 1);
                break;
            case CarColor.Yellow:
                TallyEvents.Instance.Run(Tally.BlastNPC_Yellow, 1);
                break;
            case CarColor.White:
                TallyEvents.Instance.Run(Tally.BlastNPC_White, 1);
                break;
        }
    }

    /// <summary>
    /// A plain carrier returned by ExplodeNPC; its flags tell which effect suits the blast.
    /// </summary>
    public class ExplosionData {
        public Vector3 explosionPosition;
        public bool smokeless;
        public bool gasolineTruck;

	    public ExplosionData(Vector3 explosionPosition, bool smokeless, bool gasolineTruck) {
            this.explosionPosition = explosionPosition;
            this.smokeless = smokeless;
            this.gasolineTruck = gasolineTruck;
	    }
    }
}
