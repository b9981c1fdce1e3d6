/*
 * What a tool hands to the image view: cursor, control type, compare permissions, starting zoom
 * mode and a callback taking the point where drawing begins.
 */
using System;
using System.Windows.Input;
using Common.Core.Models.Zoom.Points;
using Common.Infrastructure.Enums;

namespace Common.Core.Interfaces.ImageView
{
    public interface IControlSettings
    {
        Cursor Cursor { get; }

        NavigationToViewEnum ControlType { get; }

        bool IsCanQuickCompare { get; }

        bool IsCanCompare { get; }

        ZoomModeEnum StartZoomMode { get; }

        Action<ImagePoint> StartDraw { get; }
    }
}
