/*
 * Lets a player choose a faction by clicking a tile. On Start it plays a pulse animation and
 * registers for clicks from the child Collider's input distributor. The first click stops the
 * pulse, marks the picker as picked and passes the tile's faction and the tile to the callback
 * given to SetUp, and later clicks are ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rendania.View
{
    public class FactionPicker : HexMB
    {
        public bool picked;
        private Action<Faction, IField> onClick;

        private void Start()
        {
            GetComponent<Animator>().SetTrigger("Pulse");
            GetComponentInChild<InputDistributor>("Collider").pointerClick.Add(this);
        }

        public void SetUp(Action<Faction, IField> onClick)
        {
            this.onClick = onClick;
        }

        public override void OnPointerClicked(PointerEventData eventData)
        {
            if(picked)
                return;

            // StopAnimation has to run before picked is set, because it does nothing once picked
            // is true.
            StopAnimation();
            picked = true;

            Inform();
        }

        private void Inform()
        {
            var field = GetComponent<IField>();
            onClick(field.FactionMember.Faction, field);
        }

        public void CleanStateAndDestroy()
        {
            onClick = null;
            StopAnimation();
            RemoveClickListner();
            Destroy(this);
        }

        private void RemoveClickListner()
        {
            GetComponentInChild<InputDistributor>("Collider").pointerClick.Remove(this);
        }

        private void StopAnimation()
        {
            if(picked)
                return;

            GetComponent<Animator>().SetTrigger("Idle");
        }
    }
}
