namespace ZalvaTra.VelronixWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="mainSoap", Namespace="http://vendor.example/")]
    public class main : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public main() {
            this.Url = "http://localhost:86/WS/main.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/GetVersionDB", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetVersionDB() {
            object[] results = this.Invoke("GetVersionDB", new object[0]);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersionDB(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionDB", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetVersionDB(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/GetVersionWS", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVersionWS() {
            object[] results = this.Invoke("GetVersionWS", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersionWS(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionWS", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetVersionWS(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/Login", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResult Login([System.Xml.Serialization.XmlElementAttribute("login")] string login1, string password, string deviceName, bool isAllowRelogin) {
            object[] results = this.Invoke("Login", new object[] {
                        login1,
                        password,
                        deviceName,
                        isAllowRelogin});
            return ((LoginResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogin(string login1, string password, string deviceName, bool isAllowRelogin, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Login", new object[] {
                        login1,
                        password,
                        deviceName,
                        isAllowRelogin}, callback, asyncState);
        }
        
        /// <remarks/>
        public LoginResult EndLogin(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LoginResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/Logout", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Logout(int operatorID) {
            this.Invoke("Logout", new object[] {
                        operatorID});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogout(int operatorID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Logout", new object[] {
                        operatorID}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndLogout(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/UpdateUserActivity", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUserActivity(int operatorID) {
            this.Invoke("UpdateUserActivity", new object[] {
                        operatorID});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateUserActivity(int operatorID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserActivity", new object[] {
                        operatorID}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUpdateUserActivity(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/GetEmployeeList", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetEmployeeList(EmployeeType type) {
            object[] results = this.Invoke("GetEmployeeList", new object[] {
                        type});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetEmployeeList(EmployeeType type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEmployeeList", new object[] {
                        type}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataTable EndGetEmployeeList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/GetParameter", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object GetParameter(string parName, string tableIndex) {
            object[] results = this.Invoke("GetParameter", new object[] {
                        parName,
                        tableIndex});
            return ((object)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetParameter(string parName, string tableIndex, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetParameter", new object[] {
                        parName,
                        tableIndex}, callback, asyncState);
        }
        
        /// <remarks/>
        public object EndGetParameter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/ProcessTypeGetDropDownList", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable ProcessTypeGetDropDownList(bool isMisc) {
            object[] results = this.Invoke("ProcessTypeGetDropDownList", new object[] {
                        isMisc});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginProcessTypeGetDropDownList(bool isMisc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProcessTypeGetDropDownList", new object[] {
                        isMisc}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataTable EndProcessTypeGetDropDownList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/BarcodeValidate", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ZalvaTra.VelronixWS.Barcode BarcodeValidate(string barcode, bool isOnlySerial) {
            object[] results = this.Invoke("BarcodeValidate", new object[] {
                        barcode,
                        isOnlySerial});
            return ((ZalvaTra.VelronixWS.Barcode)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBarcodeValidate(string barcode, bool isOnlySerial, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BarcodeValidate", new object[] {
                        barcode,
                        isOnlySerial}, callback, asyncState);
        }
        
        /// <remarks/>
        public ZalvaTra.VelronixWS.Barcode EndBarcodeValidate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ZalvaTra.VelronixWS.Barcode)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/MiscScan", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult MiscScan(int operatorID, System.DateTime date, int processID, int employeeID, double numOfMinutes, int managerID) {
            object[] results = this.Invoke("MiscScan", new object[] {
                        operatorID,
                        date,
                        processID,
                        employeeID,
                        numOfMinutes,
                        managerID});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginMiscScan(int operatorID, System.DateTime date, int processID, int employeeID, double numOfMinutes, int managerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("MiscScan", new object[] {
                        operatorID,
                        date,
                        processID,
                        employeeID,
                        numOfMinutes,
                        managerID}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndMiscScan(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/BlindProcessScan", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult BlindProcessScan(int operatorID, int processID, int employeeID, string deviceName, Detail detail) {
            object[] results = this.Invoke("BlindProcessScan", new object[] {
                        operatorID,
                        processID,
                        employeeID,
                        deviceName,
                        detail});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBlindProcessScan(int operatorID, int processID, int employeeID, string deviceName, Detail detail, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BlindProcessScan", new object[] {
                        operatorID,
                        processID,
                        employeeID,
                        deviceName,
                        detail}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndBlindProcessScan(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/BlindWIPScan", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult BlindWIPScan(Detail detail, string deviceName, int operatorID, int employeeID, int processID) {
            object[] results = this.Invoke("BlindWIPScan", new object[] {
                        detail,
                        deviceName,
                        operatorID,
                        employeeID,
                        processID});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBlindWIPScan(Detail detail, string deviceName, int operatorID, int employeeID, int processID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BlindWIPScan", new object[] {
                        detail,
                        deviceName,
                        operatorID,
                        employeeID,
                        processID}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndBlindWIPScan(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/BlindMadeScan", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult BlindMadeScan(Detail detail, string deviceName, int operatorID, int employeeID, int processID) {
            object[] results = this.Invoke("BlindMadeScan", new object[] {
                        detail,
                        deviceName,
                        operatorID,
                        employeeID,
                        processID});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBlindMadeScan(Detail detail, string deviceName, int operatorID, int employeeID, int processID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BlindMadeScan", new object[] {
                        detail,
                        deviceName,
                        operatorID,
                        employeeID,
                        processID}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndBlindMadeScan(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/QCBlindScan", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult QCBlindScan(Detail detail, int employeeID, int operatorID) {
            object[] results = this.Invoke("QCBlindScan", new object[] {
                        detail,
                        employeeID,
                        operatorID});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginQCBlindScan(Detail detail, int employeeID, int operatorID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QCBlindScan", new object[] {
                        detail,
                        employeeID,
                        operatorID}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndQCBlindScan(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/GetFabricCodeForBoxBlindOption", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult GetFabricCodeForBoxBlindOption(Detail detail) {
            object[] results = this.Invoke("GetFabricCodeForBoxBlindOption", new object[] {
                        detail});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetFabricCodeForBoxBlindOption(Detail detail, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFabricCodeForBoxBlindOption", new object[] {
                        detail}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndGetFabricCodeForBoxBlindOption(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/BoxBlindBarcodeScan", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult BoxBlindBarcodeScan(string barcode) {
            object[] results = this.Invoke("BoxBlindBarcodeScan", new object[] {
                        barcode});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBoxBlindBarcodeScan(string barcode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BoxBlindBarcodeScan", new object[] {
                        barcode}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndBoxBlindBarcodeScan(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/PickListValidation", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult PickListValidation(string boxBlindCode, string pickingListCode, int serialID, int batchID, string batchNo) {
            object[] results = this.Invoke("PickListValidation", new object[] {
                        boxBlindCode,
                        pickingListCode,
                        serialID,
                        batchID,
                        batchNo});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPickListValidation(string boxBlindCode, string pickingListCode, int serialID, int batchID, string batchNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PickListValidation", new object[] {
                        boxBlindCode,
                        pickingListCode,
                        serialID,
                        batchID,
                        batchNo}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndPickListValidation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/CheckBatchNo", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CMResult CheckBatchNo(string fabricCode, string barcode) {
            object[] results = this.Invoke("CheckBatchNo", new object[] {
                        fabricCode,
                        barcode});
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckBatchNo(string fabricCode, string barcode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckBatchNo", new object[] {
                        fabricCode,
                        barcode}, callback, asyncState);
        }
        
        /// <remarks/>
        public CMResult EndCheckBatchNo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CMResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/getTest", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable getTest(int intVar, float floatVar, decimal decimalVar, bool bitVar, string nvarcharVar, System.DateTime datetimeVar) {
            object[] results = this.Invoke("getTest", new object[] {
                        intVar,
                        floatVar,
                        decimalVar,
                        bitVar,
                        nvarcharVar,
                        datetimeVar});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetTest(int intVar, float floatVar, decimal decimalVar, bool bitVar, string nvarcharVar, System.DateTime datetimeVar, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTest", new object[] {
                        intVar,
                        floatVar,
                        decimalVar,
                        bitVar,
                        nvarcharVar,
                        datetimeVar}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataTable EndgetTest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/CheckAuthorisationEmployee", RequestNamespace="http://vendor.example/", ResponseNamespace="http://vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthorisationEmployee CheckAuthorisationEmployee(int barcorde) {
            object[] results = this.Invoke("CheckAuthorisationEmployee", new object[] {
                        barcorde});
            return ((AuthorisationEmployee)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckAuthorisationEmployee(int barcorde, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckAuthorisationEmployee", new object[] {
                        barcorde}, callback, asyncState);
        }
        
        /// <remarks/>
        public AuthorisationEmployee EndCheckAuthorisationEmployee(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AuthorisationEmployee)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public class LoginResult {
        
        private LoginResultCode codeField;
        
        private string messageField;
        
        private string permissionField;
        
        private int operatorIDField;
        
        /// <remarks/>
        public LoginResultCode code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public string permission {
            get {
                return this.permissionField;
            }
            set {
                this.permissionField = value;
            }
        }
        
        /// <remarks/>
        public int operatorID {
            get {
                return this.operatorIDField;
            }
            set {
                this.operatorIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public class CMResult {
        
        private int codeField;
        
        private string idField;
        
        private string messageField;
        
        private string warningMessageField;
        
        /// <remarks/>
        public int code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public string warningMessage {
            get {
                return this.warningMessageField;
            }
            set {
                this.warningMessageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public class Detail {
        
        private int detailDField;
        
        private int detaiFromSerialIDField;
        
        private int seriallDField;
        
        private DetailType detailTypeField;
        
        /// <remarks/>
        public int detailD {
            get {
                return this.detailDField;
            }
            set {
                this.detailDField = value;
            }
        }
        
        /// <remarks/>
        public int detaiFromSerialID {
            get {
                return this.detaiFromSerialIDField;
            }
            set {
                this.detaiFromSerialIDField = value;
            }
        }
        
        /// <remarks/>
        public int seriallD {
            get {
                return this.seriallDField;
            }
            set {
                this.seriallDField = value;
            }
        }
        
        /// <remarks/>
        public DetailType detailType {
            get {
                return this.detailTypeField;
            }
            set {
                this.detailTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public class Barcode {
        
        private BarcodeType typeField;
        
        private Detail detailField;
        
        private int employeeIDField;
        
        private int processIDField;
        
        private string messageField;
        
        /// <remarks/>
        public BarcodeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public Detail detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
        
        /// <remarks/>
        public int employeeID {
            get {
                return this.employeeIDField;
            }
            set {
                this.employeeIDField = value;
            }
        }
        
        /// <remarks/>
        public int processID {
            get {
                return this.processIDField;
            }
            set {
                this.processIDField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
}
