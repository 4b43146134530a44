using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game manager class for managing all services in a simulation
/// </summary>
public class GameManager : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Game manager instance
    /// </summary>
    private static GameManager instance;

    /// <summary>
    /// Parent object for deviations
    /// </summary>
    [SerializeField] private GameObject deviationsParentObject;

    /// <summary>
    /// Deviations array of the level
    /// </summary>
    [SerializeField] private Deviation[] sceneDeviationsArray;

    /// <summary>
    /// Deviations list of the level
    /// </summary>
    private List<Deviation> sceneDeviationList;

    /// <summary>
    /// Picked workcard items list
    /// </summary>
    [SerializeField] private List<Deviation> pickedWorkCardItems;

    /// <summary>
    /// DeviationPicker object, for choosing deviations
    /// </summary>
    [SerializeField] private DeviationPicker deviationPicker;

    /// <summary>
    /// DeviationAnswerChecker object, for checking answers
    /// </summary>
    [SerializeField] private DeviationAnswerChecker deviationAnswerChecker;

    
    [SerializeField] private Color button3DOnMaterial;

   
    [SerializeField] private Color button3DOffMaterial;

    /// <summary>
    /// Check if equipment check is passed or not
    /// </summary>
    private bool equipmentCheck = true;

    /// <summary>
    /// test bool for testing level design
    /// </summary>
    [SerializeField] bool test;

    /// <summary>
    /// Deviations test list, for testing level design
    /// </summary>
    [SerializeField] List<Deviation> testList;
    #endregion

    #region Properties
    public static GameManager Instance { get { return instance; } }
    public bool EquipmentCheck { get { return equipmentCheck; } set { equipmentCheck = value; } }
    public Color Button3DOnMaterial { get => button3DOnMaterial; set => button3DOnMaterial = value; }
    public Color Button3DOffMaterial { get => button3DOffMaterial; set => button3DOffMaterial = value; }
    #endregion

    private void Awake()
    {
        //Create singleton instance
        if (instance == null)
        {
            // The first instance is kept. Later duplicates destroy their GameObject.
            instance = this;
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the rest of Awake still runs on the
            // duplicate.
            Destroy(gameObject);
        }

        //Get DeviationPicker and DeviationAnswerChecker script objects
        if (deviationPicker == null)
            deviationPicker = gameObject.GetComponent<DeviationPicker>();
        // Falls back to components on the same GameObject when none are assigned in the inspector.
        if (deviationAnswerChecker == null)
            deviationAnswerChecker = gameObject.GetComponent<DeviationAnswerChecker>();
    }

    // Start is called before the first frame update
    void Start()
    {
        /// Get deviation objects from the parent if are not null and not in test mode
        if (deviationsParentObject != null)
        {
            // Test mode skips the scene children and draws from testList instead.
            if (!test)
            {
                // GetComponentsInChildren returns an empty array, not null, when nothing is found.
                // The picker then receives an empty list.
                sceneDeviationsArray = deviationsParentObject.transform.GetComponentsInChildren<Deviation>();

                if (sceneDeviationsArray != null)
                {
                    sceneDeviationList = new List<Deviation>(sceneDeviationsArray);
                    // Only the deviations the picker selects become the work card answers.
                    pickedWorkCardItems = deviationPicker.GetDeviationObjects(sceneDeviationList);
                }
            }
            else if (testList != null)
            {
                pickedWorkCardItems = deviationPicker.GetDeviationObjects(testList);
            }
        }
    }

    /// <summary>
    /// Check user answers, this function checks all user answers from tablet and compares it to pickedWorkCardItems list.
    /// It's possible to have empty deviations so this function also includes a check for that.
    /// Each deviation comparision gives user a flag of true or false flag. True means answer is correct. This way this script can keep track 
    /// how many correct answers user have, for an example.
    /// </summary>
    /// <param name="tablet"></param>
    public void CheckAnswers(Tablet tablet)
    {
        // Any exception stops the remaining comparisons. It is only logged, not rethrown.
        try
        {
            for (int i = 0; i < tablet.TabletObjects.Count; i++)
            {
                // Matching is by DeviationType. Find returns the first match, or null when there
                // is none.
                Deviation userPickedDeviation = pickedWorkCardItems.Find(x => x.DeviationSO.DeviationType == tablet.TabletObjects[i].DeviationSO.DeviationType);

                // A tablet entry with no matching picked deviation is checked as an empty
                // deviation.
                if (userPickedDeviation != null)
                    deviationAnswerChecker.CheckUserAnswer(tablet.TabletObjects[i], userPickedDeviation);
                else
                    deviationAnswerChecker.CheckEmptyDeviation(tablet.TabletObjects[i]);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("GameManager - CheckAnswers: " + ex.Message);
        }
    }
}
