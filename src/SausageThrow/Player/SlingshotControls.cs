/*
 * Turns a pointer drag into a launch of a group of linked rigidbodies. MouseEventNotifier events
 * drive the flow: MouseDown records the start only while readyToFire is set, MouseUpdate draws a
 * predicted path, and MouseUp hides it and fires unless the tutorial is active. GetDifference
 * shapes the drag into a capped, angle-limited vector and GetForce reverses it. Fire clears
 * readyToFire, and only EnableSlingshot sets it again.
 */
using System.Collections.Generic;
using System.Linq;
using Beldaria.Audio;
using SausageThrow.Initialization;
using UnityEngine;

namespace SausageThrow.Player
{
    public class SlingshotControls : DependentMonoBehaviour
    {
        [SerializeField] LineRenderer _indicator = null;
        [SerializeField] Rigidbody _leftMostJoint = null;
        [SerializeField] Rigidbody _rightMostJoint = null;
        [SerializeField] float _angularForceMult;
        [SerializeField] MouseEventNotifier _mouseEventNotifier = null;
        [SerializeField] DragIndicator _dragIndicator = null;
        
        [Tooltip("Changes the distance that the user has to drag their finger to throw the sausage")]
        [SerializeField] float _dragMultiplier = 1;
        [SerializeField] float _forceMultiplier = 10;
        [SerializeField] float _shallowestAngle = 30;
        [SerializeField] float _predictorLengthAfterTop = 1;
        
        /// <summary>
        /// Set in DelayedAwake; a newer instance destroys the previous instance's whole game
        /// object.
        /// </summary>
        public static SlingshotControls instance;

        Rigidbody _rigidbody;
        Rigidbody[] _allRigidbodies;
        Vector3 _startPos;
        Vector3 _currentMousePos;
        bool _isDragging;
        
        //NOTE: Tells you if the player can fire the katapult
        public bool readyToFire { get; private set; }

        //NOTE: Total mass is the combined weight of every object on katapult, including the power source that fires the slung object
        //NOTE: total mass is needed, because we need to factor in weight changes in the power source (i.e. rubber material).
        public float totalMass { get; private set; }
        
        int _defaultLayerMask;

        /// <summary>
        /// This object's position in each supporting body's local space, as recorded by the last
        /// CalculateRelativeVelocity call.
        /// </summary>
        readonly Dictionary<Rigidbody, Vector3> _rigidBodyToPreviousRelativePos = new Dictionary<Rigidbody, Vector3>();

        protected override void DelayedAwake()
        {
            _defaultLayerMask = LayerMask.GetMask("Default");
            
            if (instance)
            {
                Destroy(instance.gameObject);
            }
            instance = this;
            
            _mouseEventNotifier.down += MouseDown;
            _mouseEventNotifier.up += MouseUp;
            _mouseEventNotifier.update += MouseUpdate;
            _rigidbody = GetComponent<Rigidbody>();
            _indicator.enabled = false;
            // Includes this object's own rigidbody as well, and totalMass sums every body found.
            _allRigidbodies = transform.parent.GetComponentsInChildren<Rigidbody>();
            totalMass = _allRigidbodies.Sum(r => r.mass);
            
            _dragIndicator.OnDragEnd();
        }

        /// <summary>
        /// Returns this body's speed, lowered to the slowest motion relative to any body beneath
        /// it. Rays cast 2 units down from every part on the Default layer collect the supporting
        /// bodies. Each support also found in the previous call gives the distance moved in its
        /// local space over Time.deltaTime. Example: a speed of 5 and a shift of 0.02 at a
        /// deltaTime of 0.02 give 1. With no repeated support, the plain speed is returned.
        /// </summary>
        public float CalculateRelativeVelocity()
        {
            HashSet<Rigidbody> rigidsReliedOn = new HashSet<Rigidbody>();
            
            foreach (Rigidbody r in _allRigidbodies)
            {
                RaycastHit[] hits = Physics.RaycastAll(r.position, Vector3.down, 2, _defaultLayerMask);

                foreach (RaycastHit hit in hits)
                {
                    Rigidbody otherR = hit.collider.GetComponent<Rigidbody>();

                    if (otherR != null)
                    {
                        rigidsReliedOn.Add(otherR);
                    }
                }
            }

            float relativeVelocity = _rigidbody.velocity.magnitude;

            foreach (Rigidbody r in rigidsReliedOn)
            {
                if (_rigidBodyToPreviousRelativePos.ContainsKey(r))
                {
                    Vector3 prevRelativePos = _rigidBodyToPreviousRelativePos[r];
                    Vector3 relativePos = r.transform.InverseTransformPoint(transform.position);
                    
                    float deltaV = Vector3.Distance(prevRelativePos, relativePos) / Time.deltaTime;
                    relativeVelocity = Mathf.Min(relativeVelocity, deltaV);
                }
            }
            _rigidBodyToPreviousRelativePos.Clear();
            
            foreach (Rigidbody r in rigidsReliedOn)
            {
                Vector3 relativePos = r.transform.InverseTransformPoint(transform.position);
                _rigidBodyToPreviousRelativePos.Add(r, relativePos);
            }

            return relativeVelocity;
        }

        protected override void OnDestroyedAfterAwake()
        {
            _mouseEventNotifier.down -= MouseDown;
            _mouseEventNotifier.up -= MouseUp;
            _mouseEventNotifier.update -= MouseUpdate;
        }
        
        public void EnableSlingshot()
        {
            readyToFire = true;
        }

        void MouseDown(Vector2 mousePosition)
        {
            if(!readyToFire){return;}
            _startPos = mousePosition;
            
            _dragIndicator.OnStartDrag(_startPos);

            _isDragging = true;
        }
        void MouseUpdate(Vector2 mousePosition)
        {
            if(!_isDragging){return;}
            
            _dragIndicator.OnDrag(mousePosition);


            _currentMousePos = mousePosition;

            Vector3 dif = GetDifference();

            //NOTE: If we don't do dragging, we do not need to go through the process of showing an indicator
            if (Mathf.Approximately(dif.magnitude, 0))
            {
                return;
            }
            
            // The velocity change from the launch force acting on totalMass for one physics step.
            // This equals -dif × _forceMultiplier × fixedDeltaTime, since GetForce already
            // multiplies by totalMass.
            Vector3 force = GetForce() * _forceMultiplier/ totalMass * Time.fixedDeltaTime;
            
            // Adds total momentum divided by total mass, the velocity of the group's centre of
            // mass, so the path starts from the current motion.
            foreach (Rigidbody r in _allRigidbodies)
            {
                Vector3 p = r.mass * r.velocity;
                force += p / totalMass;
            }
            

            Vector3[] positions = PhysicsPredictor
                .PredictPath(transform.position, force, 0.005f, _predictorLengthAfterTop, 4f)
                .ToArray();
            
            _indicator.positionCount = positions.Length;
            _indicator.SetPositions(positions);
            _indicator.enabled = true;
        }
        
        void MouseUp(Vector2 mousePosition)
        {
            // Runs on every release, even when no drag began because readyToFire was false; only
            // an active drag fires.
            _indicator.enabled = false;
            _dragIndicator.OnDragEnd();
            if (_isDragging)
            {
                _isDragging = false;
                OnRelease();
            }
        }

        //NOTE: When the user lets go of the mouse or removes their finger, the katapult fires
        void OnRelease()
        {
            // While the tutorial is active, a release does not fire and readyToFire stays set.
            if (!D.tutorialState.isActive.value)
            {
                Fire();
            }
        }
        
        /// <summary>
        /// Retrieves the difference based on mouse drag.
        /// The range of mouse drag is shortened 
        /// </summary>
        /// <returns></returns>
        Vector3 GetDifference()
        {
            Vector3 dif = _currentMousePos - _startPos;
            dif *= _dragMultiplier;

            // The scaled drag is measured against the mean of screen width and height and capped
            // at 1. Example: on 1920×1080 the mean is 1500, so a 750-pixel drag gives 0.5 and any
            // drag of 1500 pixels or more gives 1.
            float cappedMag = Mathf.Min(1, dif.magnitude / ((Screen.width + Screen.height)/2f));

            dif = dif.normalized * cappedMag;

            float mag = dif.magnitude;
            
            Vector3 norm = dif.normalized;
            
            float yAxisAngle = Vector3.Angle(norm, Vector3.right);

            // Forces the direction downward. Anything within _shallowestAngle of right, or
            // pointing up and right, becomes _shallowestAngle below right; the mirrored cases
            // become _shallowestAngle below left. With 30, a drag 10° below right turns to 30°
            // below right.
            if (yAxisAngle < _shallowestAngle || (norm.y > 0 && yAxisAngle < 90))
            {
                norm = Quaternion.Euler(0f, 0f, -_shallowestAngle) * Vector3.right;
            }
            else if (yAxisAngle > (180f - _shallowestAngle) || (norm.y > 0 && yAxisAngle > 90))
            {
                norm = Quaternion.Euler(0f, 0f, 180f + _shallowestAngle) * Vector3.right;
            }

            return norm * mag;
        }
        
        Vector3 GetForce()
        {
            // Negated so the throw goes opposite the drag; the totalMass factor lets Fire hand
            // each part a share in proportion to its mass.
            return -GetDifference() * totalMass;
        }
        
        /// <summary>
        /// Used to fire the katapult based on the amount of mouse dragging done
        /// </summary>
        void Fire()
        {
            D.gameEvents.InvokePlayerAboutToFire();

            float magnitude = GetDifference().magnitude;
                
            // Volume follows the capped drag magnitude, from 0 to 1.
            Sounds.Launch.Play(transform.position).volume = magnitude;
            
            Vector3 force = GetForce();

            foreach (Rigidbody r in _allRigidbodies)
            {
                // Every part gets a quarter of the force weighted by its mass share, so all parts
                // accelerate equally; this object's body then gets another three quarters on top.
                r.AddForce(force * _forceMultiplier * r.mass / totalMass * 1f / 4f);
            }

            _rigidbody.AddForce(force * _forceMultiplier * 3f / 4f);

            float ampFactor = force.magnitude * _angularForceMult;
            
            // Opposite pushes along the two end joints' forward axes, scaled by the force size
            // times _angularForceMult.
            _leftMostJoint.AddForce(_leftMostJoint.transform.forward * ampFactor);
            _rightMostJoint.AddForce(-_rightMostJoint.transform.forward * ampFactor);

            // Prevent more than one fire occurring in one playthrough
            readyToFire = false;

            D.gameEvents.InvokePlayerFired();
        }
    }
}
