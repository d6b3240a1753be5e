    /*
     * While a "Player"-tagged collider overlaps this trigger, the object is held kinematic and
     * slid along negative local z; when the player leaves, physics resumes and the box becomes
     * solid.
     */
    using UnityEngine;
    using UnityEngine.UI;
    
    public class DropGarbage : MonoBehaviour
    {
        public bool DropGarbageTrig;
        // Start is called before the first frame update
        void Start()
        {
            
        }
    
        // Update is called once per frame
        void Update()
        {
    
        }
    
        void OnTriggerStay(Collider col)
        {
    
            if(col.gameObject.tag == "Player")
            {
                gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
                // This runs every physics step of the overlap, so the object moves 0.01 units per
                // step.
                transform.localPosition += new Vector3(0f, 0f, -0.01f);
            }
    
        }
    
        void OnTriggerExit(Collider col)
        {
            if(col.gameObject.tag == "Player")
            {
                gameObject.transform.GetComponent<Rigidbody>().isKinematic = false;
                // With the trigger off, this collider sends no further stay or exit events.
                transform.GetComponent<BoxCollider>().isTrigger = false;
            }
    
        }
    
    
    }
