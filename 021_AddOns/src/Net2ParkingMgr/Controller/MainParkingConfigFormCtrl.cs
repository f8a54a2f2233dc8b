/*
 * Builds the parking configuration form's panel controllers on top of a shared base form
 * controller, and routes their validity, activity and pre-evaluation events back into it. The
 * exit, IO board, entry and evaluation panels are created empty and are filled only when the Net2
 * connection controller reports it has become valid. At that point device, department and IO board
 * data are fetched once, adjusted, and handed to each of those panels before it is initialised.
 * Before a panel is checked, the selections it depends on are copied in from its sibling panel.
 * After each save, the hide-counter-users flag is sent to Net2 again.
 */
using Net2MgrBase.Controller;
using Net2ParkingMgr.Resources;
using Net2Com.Net2Protocol;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Net2Base.DAO;
using NetworkUtils;
using ParkingControls;
using ComboItem = a.ComboItem;

namespace Net2ParkingMgr.Controller
{
    public class MainParkingConfigFormCtrl : MainConfigFormCtrl<ParkingConfigSettings, ConfigUser>
    {
        private IOBoardControllerRelationCtrl m_ioBoardController;
        private IOBoardLoopRelationCtrl m_ioBoardLoopController;
        private Net2EntrySettingsCtrl m_net2EntryController;
        private ExitControllerSelectionCtrl m_exitController;
        private EvaluationCtrl m_evaluationController;
        private ParkingSettingsCtrl m_parkingSettingsController;

        public MainParkingConfigFormCtrl() : base()
        {
           
        }

        /// <summary>
        /// Controllers are added to m_controllers in this order. The parking settings panel is
        /// filled from stored settings here, while the panels that need Net2 data wait for
        /// PerformNet2DependantActions.
        /// </summary>
        protected override void SetupPanels()
        {
            m_controllers.Add(GetNet2ConnectionController());
            m_controllers.Add(GetParkingSettingsController());
            m_controllers.Add(GetExitControllerSelectionControler());
            m_controllers.Add(GetIOBoardLoopRelationController());
            m_controllers.Add(GetIOBoardControllerRelationController());
            m_controllers.Add(GetNet2EntrySettingsController());
            m_controllers.Add(GetEvaluationController());
            m_controllers.Add(GetMailController());
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetServiceController());
            m_controllers.Add(GetLogController());
        }

        private I_Controller GetExitControllerSelectionControler()
        {
            m_exitController = new ExitControllerSelectionCtrl(m_mainForm, m_settings, m_tooltip);
            m_exitController.OnValidityChanged += HandleControllerValidityChanged;
            return m_exitController;
        }

        private I_Controller GetIOBoardControllerRelationController()
        {
            m_ioBoardController = new IOBoardControllerRelationCtrl(m_mainForm, m_settings, m_tooltip);
            m_ioBoardController.OnValidityChanged += HandleControllerValidityChanged;
            return m_ioBoardController;
        }

        private I_Controller GetIOBoardLoopRelationController()
        {
            m_ioBoardLoopController = new IOBoardLoopRelationCtrl(m_mainForm, m_settings, m_tooltip);
            m_ioBoardLoopController.OnValidityChanged += HandleControllerValidityChanged;
            return m_ioBoardLoopController;
        }

        /// <summary>
        /// Unlike the other builders, this one calls Init at once, because its panel reads only
        /// stored settings. It subscribes to no validity event, and its IsValid always returns
        /// true.
        /// </summary>
        private I_Controller GetParkingSettingsController()
        {
            m_parkingSettingsController = new ParkingSettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_parkingSettingsController.Init();
            
            return m_parkingSettingsController;
        }

        private I_Controller GetNet2EntrySettingsController()
        {
            m_net2EntryController = new Net2EntrySettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_net2EntryController.OnValidityChanged += HandleControllerValidityChanged;
            return m_net2EntryController;
        }

        /// <summary>
        /// EvaluationCtrl takes its handlers through Add... methods rather than through the
        /// OnValidityChanged event. The before-evaluation hook lets the entry controller prepare
        /// before an evaluation runs.
        /// </summary>
        private EvaluationCtrl GetEvaluationController()
        {
            m_evaluationController = new EvaluationCtrl(m_mainForm, m_settings, m_tooltip);
            m_evaluationController.AddOnValidityChangedHandler(HandleControllerValidityChanged);
            m_evaluationController.AddOnActivityStartStopHandler(HandleActivityStartStop);
            m_evaluationController.AddBeforeEvaluationHandler(HandleBeforeEvaluation);

            return m_evaluationController;
        }

        /// <summary>
        /// Reacts only when a controller of exactly this generic Net2ConnectionCtrl type becomes
        /// valid. A change to invalid, or a change from any other controller, does nothing here.
        /// Because the type comparison is exact, a subclass would not match.
        /// </summary>
        protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
            if (sender.GetType() == typeof(Net2ConnectionCtrl<CertificateTools.ConfigSourceBase>))
            {
                if (isNowValid)
                {
                    PerformNet2DependantActions();
                }
            }
        }

        /// <summary>
        /// Accepts only a boxed int equal to 0. Any other type or value is rejected, so a boxed
        /// long 0 also returns false.
        /// </summary>
        protected override bool HandleCheckOperator(object sender, object operatorLevel)
        {
            return (operatorLevel.GetType() == typeof(int) && (int)operatorLevel == 0);
        }

        /// <summary>
        /// m_net2EntryController is assigned in SetupPanels before the evaluation controller is
        /// built, so it exists when this handler is registered.
        /// </summary>
        private void HandleBeforeEvaluation(object sender, EventArgs e)
        {
            m_net2EntryController.HandleBeforeEvaluation();
        }

        private void PerformNet2DependantActions()
        {
            // Only when the operators are a mix of counter and non-counter users is the saved hide
            // flag reapplied, and the user is told which way it went.
            if (CheckCounterUsersVisibility())
            {
                SetCounterUsersVisibility(m_settings.GetHideCounterUsers());
                if (m_settings.GetHideCounterUsers())
                {
                    MessageBox.Show(Lang.counterUsersSetHidden, Lang.mbWarning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(Lang.counterUsersSetVisible, Lang.mbWarning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            Dictionary<int, DeviceRecord> devDict = m_net2.GetDevices();
            Dictionary<Department, Dictionary<int, DeviceRecord>> depdevDict = FetchDepartmentDeviceRecords(devDict);
            List<ComboItem> allIoBoards = m_net2.GetAllIOBoards();

            // A placeholder board named as not connected is put at index 0, so the IO board
            // choices start with a no-board entry. The same list object is given to both IO board
            // controllers.
            ComboItem dummyIoBoard = new ComboItem();
            dummyIoBoard.SetBoardName(Lang.notConnected);
            allIoBoards.Insert(0, dummyIoBoard);

            // Must run after FetchDepartmentDeviceRecords, because it copies controller types out
            // of the per-department records into devDict.
            FilterDeviceDict(devDict, depdevDict);

            m_exitController.DevDict = devDict;
            m_exitController.DepDevDict = depdevDict;
            m_exitController.Init();
            
            m_ioBoardController.DevDict = devDict;
            m_ioBoardController.DepDevDict = depdevDict;
            m_ioBoardController.AllIOBoards = allIoBoards;
            m_ioBoardController.Init();

            m_ioBoardLoopController.DevDict = devDict;
            m_ioBoardLoopController.AllIOBoards = allIoBoards;
            m_ioBoardLoopController.Init();

            m_net2EntryController.DevDict = devDict;
            m_net2EntryController.Init();

            // The evaluation controller gets the Net2 connector and the per-department map, not
            // the flat device map.
            m_evaluationController.AddNet2Connector(m_net2);
            m_evaluationController.AddDepDevDict(depdevDict);
            m_evaluationController.Init();
        }

        /// <summary>
        /// Each device's from/to area types are first reset to NoDevice and then copied from any
        /// department map that holds the same device ID. If several departments hold it, the last
        /// one enumerated wins: device 5 in departments A then B ends with B's values. A device in
        /// no department keeps NoDevice.
        /// </summary>
        private void FilterDeviceDict(Dictionary<int, DeviceRecord> devDict,
            Dictionary<Department, Dictionary<int, DeviceRecord>> depDevDict)
        {
            foreach (var devDictElement in devDict)
            {
                devDictElement.Value.FromAreaControllerType = DeviceRecord.ControllerType.NoDevice;
                devDictElement.Value.ToAreaControllerType = DeviceRecord.ControllerType.NoDevice;

                foreach (var depElement in depDevDict)
                {
                    if (depElement.Value.ContainsKey(devDictElement.Key))
                    {
                        devDictElement.Value.ToAreaControllerType = depElement.Value[devDictElement.Key].ToAreaControllerType;
                        devDictElement.Value.FromAreaControllerType = depElement.Value[devDictElement.Key].FromAreaControllerType;
                    }
                }
            }
        }

        /// <summary>
        /// Makes one GetDevicesForDepartment call per department, each given the full device map. A
        /// department equal to one already added makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<Department, Dictionary<int, DeviceRecord>> FetchDepartmentDeviceRecords(Dictionary<int, DeviceRecord> dev_dict)
        {
            List<Department> deps = m_net2.GetAllDepartments();
            Dictionary<Department, Dictionary<int, DeviceRecord>> depdevDict = new Dictionary<Department, Dictionary<int, DeviceRecord>>();

            foreach (Department dep in deps)
            {
                Dictionary<int, DeviceRecord> devDict = m_net2.GetDevicesForDepartment(dep.GetDepartmentId(), dev_dict);
                depdevDict.Add(dep, devDict);
            }
            return depdevDict;
        }

        /// <summary>
        /// Each check sees the current selections of the panel it depends on. The loop panel gets
        /// the IO boards used by the access panel, and the access panel gets those used by the loop
        /// panel. The evaluation panel gets the Net2 entry choices. Any other controller is left
        /// untouched.
        /// </summary>
        protected override void BeforeCheckCurentPage(I_Controller controller)
        {
            if (controller == m_ioBoardLoopController)
            {
                m_ioBoardLoopController.AccessIOBoardsInUse = m_ioBoardController.AccessIOBoards;
            }
            else
            {
                if (controller == m_ioBoardController)
                {
                    m_ioBoardController.LoopIOBoardsInUse = m_ioBoardLoopController.LoopIOControllers;
                }
                else
                {
                    if (controller == m_evaluationController)
                    {
                        m_evaluationController.AddUseNet2Entry(m_net2EntryController.UseNet2Entry);
                        m_evaluationController.AddNet2EntrySimulatedController(m_net2EntryController.Net2EntrySimulatedController);
                        m_evaluationController.AddNet2EntryMappings(m_net2EntryController.Net2EntryMappings);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the just-saved hide flag to Net2 so the operator list matches the stored setting.
        /// </summary>
        protected override void OnAfterSave()
        {
            SetCounterUsersVisibility(m_settings.GetHideCounterUsers());
        }

        /// <summary>
        /// Returns true only when both kinds of operator exist. The local named visible is set by
        /// counter users and hidden by all others. For example, [counter, counter] gives false and
        /// [counter, non-counter] gives true. An empty list gives false.
        /// </summary>
        private bool CheckCounterUsersVisibility()
        {
            List<CounterUser> operators = m_net2.GetOperators();
            bool visible = false;
            bool hidden = false;

            foreach (CounterUser op in operators)
            {
                if (op.IsCounterUser())
                {
                    visible = true;
                }
                else
                {
                    hidden = true;
                }
            }

            return (visible && hidden);
        }

        private void SetCounterUsersVisibility(bool hideCounterUsers)
        {
            m_net2.SetHideCounterUsers(hideCounterUsers);
        }
    }
}
