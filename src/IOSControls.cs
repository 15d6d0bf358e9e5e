using UnityEngine;
using System;

//! \enum
[Serializable]
public enum ConstraintAxis
{
    //! \var	X
    //! \brief	X represents axis in 3D displacements
    X,
    //! \var	Y
    //! \brief	Y represents axis in 3D displacements
    Y,
    //! \var	Z
    //! \brief	Z represents axis in 3D displacements
    Z
}

//! \enum
//--------------------------------------------
// Control Manifold
[Serializable]
public enum ControlState
{
    //! \var	WaitingForFirstTouch
    //! \brief	system is currently waiting for a first touch
    WaitingForFirstTouch,
    //! \var	WaitingForSecondTouch
    //! \brief	system is currently waiting for a second touch (making a zoom gesture)
    WaitingForSecondTouch,
    //! \var	MovingCharacter
    //! \brief	the user is currently moving the camera
    MovingCharacter,
    //! \var	WaitingForMovement
    //! \brief	waiting for a movement to record
    WaitingForMovement,
    //! \var	ZoomingCamera
    //! \brief	the user is currently zooming the camera
    ZoomingCamera,
    //! \var	RotatingCamera
    //! \brief	the user is currently rotating the camera
    RotatingCamera,
    //! \var	WaitingForNoFingers
    //! \brief	system is currently waiting for nofinger
    WaitingForNoFingers
}
