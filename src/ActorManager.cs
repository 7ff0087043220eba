/*
 * Keeps a level's placed machine components and environment objects in linked lists, plus one
 * spawner and one receptacle, and sends each frame's update and touch gestures to them. Update
 * lets the spawner act on the receptacle and both lists first, then updates each component. Tap,
 * drag and double tap all convert the screen point to world space and re-select the hit component
 * before acting on it. ToggleSpawner switches spawning together with FinalGame.allowMovement.
 * Unload takes everything out of drawing and drops the spawner and receptacle, so a new spawner
 * must be supplied before the next Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace _490final
{
    class ActorManager
    {
        /// <summary>
        /// Static, so every ActorManager shares one pair of level dimensions, and constructing a
        /// new one overwrites them.
        /// </summary>
        private static float _levelWidth = 0;
        private static float _levelHeight = 0;
        
        /// <summary>
        /// Order matters: HandleSingleTap keeps the last hit in this list, so later entries win
        /// when components overlap.
        /// </summary>
        LinkedList<MachineComponent> machineComponentList;
        LinkedList<EnvironmentObject> environmentObjectList;

        private Spawner levelSpawner;
        private Receptacle levelReceptacle;

        /// <summary>
        /// Null means nothing is selected. Each tap or drag recomputes it, and
        /// RemoveCurrentComponent clears it.
        /// </summary>
        private MachineComponent currentSelected;
        public MachineComponent CurrentComponent
        {
            set
            {
                currentSelected = value;
            }
            get
            {
                return currentSelected;

            }
        }

        public ActorManager(float levelWidth, float levelHeight, int hardCodedLevel)
        {
            _levelWidth = levelWidth;
            _levelHeight = levelHeight;
            machineComponentList = new LinkedList<MachineComponent>();
            environmentObjectList = new LinkedList<EnvironmentObject>();
        }
        internal void addEnvironmentalObject(EnvironmentObject someNewObject)
        {
            environmentObjectList.AddLast(someNewObject);
        }
        internal void newSpawner(Spawner someNewSpawner)
        {
            levelSpawner = someNewSpawner;
        }
        internal void newReceptacle(Receptacle someNewReceptacle)
        {
            levelReceptacle = someNewReceptacle;
        }
        public void Update()
        {            
            // The spawner runs before the components and gets the receptacle and both lists by
            // reference, so it can read and change the level's contents this frame.
            levelSpawner.Update(ref levelReceptacle, ref environmentObjectList, ref machineComponentList);
            foreach (MachineComponent component in machineComponentList)
            {
                if (component != null)
                    component.Update();
            }            
        }

        public void ToggleSpawner()
        {
            // allowMovement is cleared when spawning begins and set again when it stops, so the
            // two always flip together.
            if (levelSpawner.State == Spawner.SpawnState.Idle)
            {
                levelSpawner.BeginSpawning();
                FinalGame.allowMovement = false;
            }
            else
            {
                levelSpawner.StopSpawning();
                FinalGame.allowMovement = true;
            }
        }
        public void AddComponent(MachineComponent newComponent)
        {
            machineComponentList.AddLast(newComponent);
        }
        public void HandleSingleTap(Vector2 touchLocation)
        {
            // Cleared first so that a tap on empty space leaves nothing selected.
            currentSelected = null;
            touchLocation = HudBar.screenToWorld(touchLocation);
            // Every component is tested rather than stopping at the first hit, so with overlaps
            // the one nearest the list's end is chosen.
            foreach (MachineComponent component in machineComponentList)
            {
                if (component != null && component.selected(touchLocation))
                {
                    currentSelected = component;
                }
            }
        }
        public bool HandleFreeDrag(GestureSample gesture)
        {
            bool justDragged = false;
            // Re-selects under the finger on every drag sample, so a drag that lands on no
            // component moves nothing and returns false.
            HandleSingleTap(gesture.Position);
            if (currentSelected != null)
            {
                justDragged = true;
                currentSelected.dragTo(HudBar.screenToWorld(gesture.Position));
                // Moving it to the end makes it win the next HandleSingleTap of this drag, even
                // while it passes over another component.
                machineComponentList.Remove(currentSelected);
                machineComponentList.AddLast(currentSelected);                
            }
            return justDragged;
        }
        public bool HandleDoubleTap(Vector2 touchLocation, ref HudBar gameHud)
        {
            HandleSingleTap(touchLocation);
            // currentSelected is null here when the double tap hit nothing. The method returns
            // false in every case.
            gameHud.ShowRemoveComponentMenu(currentSelected);

            return false;


        }

        public ComponentType RemoveCurrentComponent()
        {
            // ComponentType.none comes back when nothing was selected. The selection is cleared
            // either way.
            ComponentType removedType = ComponentType.none; 
            if (currentSelected != null)
            {
                removedType = currentSelected.myComponentType();
                currentSelected.RemoveFromAutoDrawSet();
                machineComponentList.Remove(currentSelected);
            }
            currentSelected = null;
            
            return removedType;
        }

        public void RotateCurrentComponent(float rotation)
        {
            // The given rotation is added to the current angle. With no selection the call does
            // nothing.
            if (currentSelected != null)
                currentSelected.RotateAngle += rotation;
        }


        public void Unload()
        {
            foreach (MachineComponent component in machineComponentList)
            {
                if (component != null)
                    component.RemoveFromAutoDrawSet();
            }
            machineComponentList.Clear();

            foreach (EnvironmentObject enObject in environmentObjectList)
            {
                if (enObject != null)
                    enObject.RemoveFromAutoDrawSet();
            }
            environmentObjectList.Clear();

            // After this the spawner and receptacle are null, so newSpawner must be called before
            // Update or ToggleSpawner is used again.
            levelSpawner.Unload();
            levelSpawner = null;
            levelReceptacle = null;

            
           
            
        }
    }
}
