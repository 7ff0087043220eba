/*
 * Menu button drawn as its own rectangle plus a name box and a count box laid across its top edge.
 * setCenterAndDimensions sizes and places all three together, setName and setCount fill the
 * labels, and hideSelf and showSelf add or remove all three from the draw set. A new button starts
 * hidden.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using XNACS1Lib;

namespace _490final
{
    class menuButton : XNACS1Rectangle
    {
        private XNACS1Rectangle nameBox;
        private XNACS1Rectangle countBox;

        public menuButton(Vector2 buttonCenter, float width, float height)
            : base(buttonCenter, width, height)
        {
            // Both boxes start 10 by 10 at the button center until setCenterAndDimensions lays
            // them out.
            nameBox = new XNACS1Rectangle(buttonCenter, 10, 10);
            nameBox.Color = Color.White;
            countBox = new XNACS1Rectangle(buttonCenter, 10, 10);
            countBox.Color = Color.White;
            hideSelf();
        }

        //Update the position of the button and all of its UI elements;
        public void setCenterAndDimensions(Vector2 newCenter, float newWidth, float newHeight)
        {
            Width = newWidth;
            Height = newHeight;
            Center = newCenter;

            //align the name / count boxes horizontally in the button
            nameBox.Width = (0.75f) * newWidth;
            nameBox.Height = (0.25f) * newHeight;
            Vector2 namePosition = newCenter;

            namePosition.X -= (0.125f) * newWidth;
            namePosition.Y += (0.5f*newHeight - 0.125f*newHeight);
            nameBox.Center = namePosition;

            
            // The count box fills the remaining right quarter: 10 by 5 centered at (15, 7.5),
            // spanning X 10 to 20.
            countBox.Width = (0.25f) * newWidth;
            countBox.Height = (0.25f) * newHeight;
            Vector2 countPosition = newCenter;
            countPosition.X += ((0.5f * newWidth) - (0.125f * newWidth));
            countPosition.Y += ((0.5f*newHeight - 0.125f*newHeight));
            countBox.Center = countPosition;
        }

        /// <summary>
        /// sets the displayed count
        /// </summary>
        public void setCount(int componentCount)
        {
            countBox.Label = componentCount.ToString();
        }

        /// <summary>
        /// Removes all three from the draw set as well as hiding them, so hidden buttons are not
        /// drawn.
        /// </summary>
        public void hideSelf()
        {
            this.countBox.Visible = false;
            this.countBox.RemoveFromAutoDrawSet();
            this.nameBox.Visible = false;
            this.nameBox.RemoveFromAutoDrawSet();
            this.Visible = false;
            this.RemoveFromAutoDrawSet();
        }

        public void showSelf()
        {
            // The button is raised first and the boxes after it, so the boxes draw on top of the
            // button; label colors are set black each time.
            this.Visible = true;
            this.AddToAutoDrawSet();
            this.TopOfAutoDrawSet();
            //name box
            nameBox.LabelColor = Color.Black;
            this.nameBox.Visible = true;
            this.nameBox.AddToAutoDrawSet();
            this.nameBox.TopOfAutoDrawSet();
            //count box
            countBox.LabelColor = Color.Black;
            this.countBox.Visible = true;
            this.countBox.AddToAutoDrawSet();
            this.countBox.TopOfAutoDrawSet();
        }

        public void setName(String newName)
        {
            this.nameBox.Label = newName;
        }
    }
}
