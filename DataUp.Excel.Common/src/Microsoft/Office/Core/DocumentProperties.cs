namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Specifies a tri-state Boolean value.
    /// </summary>
    public enum MsoTriState
    {
        /// <summary>
        /// True.
        /// </summary>
        msoTrue = -1,

        /// <summary>
        /// False.
        /// </summary>
        msoFalse = 0,

        /// <summary>
        /// True.
        /// </summary>
        msoCTrue = 1,

        /// <summary>
        /// Toggles the value.
        /// </summary>
        msoTriStateToggle = -3,

        /// <summary>
        /// Indicates that the valueis neither true nor false.
        /// </summary>
        msoTriStateMixed = -2
    }

    /// <summary>
    /// MsoShapeType Indicates the shape type.
    /// </summary>
    public enum MsoShapeType
    {
        /// <summary>
        /// Mixed shape types.
        /// </summary>
        msoShapeTypeMixed = -2,

        /// <summary>
        /// Auto Shape.
        /// </summary>
        msoAutoShape = 1,

        /// <summary>
        /// Call out.
        /// </summary>
        msoCallout = 2,

        /// <summary>
        /// Chart.
        /// </summary>
        msoChart = 3,

        /// <summary>
        /// Comment.
        /// </summary>
        msoComment = 4,

        /// <summary>
        /// Free Form.
        /// </summary>
        msoFreeform = 5,

        /// <summary>
        /// Group.
        /// </summary>
        msoGroup = 6,

        /// <summary>
        /// Embedded OLE Object.
        /// </summary>
        msoEmbeddedOLEObject = 7,

        /// <summary>
        /// Form Control.
        /// </summary>
        msoFormControl = 8,

        /// <summary>
        /// Line.
        /// </summary>
        msoLine = 9,

        /// <summary>
        /// Linked OLE Object.
        /// </summary>
        msoLinkedOLEObject = 10,

        /// <summary>
        /// Linked Picture.
        /// </summary>
        msoLinkedPicture = 11,

        /// <summary>
        /// OLE Control Object.
        /// </summary>
        msoOLEControlObject = 12,

        /// <summary>
        /// Picture.
        /// </summary>
        msoPicture = 13,

        /// <summary>
        /// Place holder.
        /// </summary>
        msoPlaceholder = 14,

        /// <summary>
        /// Text Effect.
        /// </summary>
        msoTextEffect = 15,

        /// <summary>
        /// Media.
        /// </summary>
        msoMedia = 16,

        /// <summary>
        /// Text Box.
        /// </summary>
        msoTextBox = 17,

        /// <summary>
        /// Script Anchor.
        /// </summary>
        msoScriptAnchor = 18,

        /// <summary>
        /// Table.
        /// </summary>
        msoTable = 19,

        /// <summary>
        /// Canvas.
        /// </summary>
        msoCanvas = 20,

        /// <summary>
        /// Diagram.
        /// </summary>
        msoDiagram = 21,

        /// <summary>
        /// Ink.
        /// </summary>
        msoInk = 22,

        /// <summary>
        /// Ink comment.
        /// </summary>
        msoInkComment = 23,

        /// <summary>
        /// Smart art.
        /// </summary>
        msoSmartArt = 24,

        /// <summary>
        /// Slicer.
        /// </summary>
        msoSlicer = 25

    }
}
