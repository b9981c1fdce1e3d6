/*
 * Settings object that a tool passes to the image view: the cursor is fixed when it is built, and
 * the creator can set the rest, while IControlSettings readers get getters only.
 */
using System;
using System.Windows.Input;
using Common.Core.Interfaces.ImageView;
using Common.Core.Models.Zoom.Points;
using Common.Infrastructure.Enums;

namespace Common.Core.DataModels
{
    public class ControlSettings : IControlSettings
    {
        public ControlSettings(Cursor cursor)
        {
            Cursor = cursor;
        }

        public Cursor Cursor { get; }

        public NavigationToViewEnum ControlType { get; set; }

        public bool IsCanQuickCompare { get; set; }

        public bool IsCanCompare { get; set; }

        public ZoomModeEnum StartZoomMode { get; set; }

        public Action<ImagePoint> StartDraw { get; set; }
    }
}
