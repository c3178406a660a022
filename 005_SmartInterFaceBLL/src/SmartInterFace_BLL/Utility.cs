/*
 * Holds process-wide state and enums for the service layer. WebServiceUrl is the base that every
 * request URL is built from, and the enums name task, module and check kinds.
 */
namespace SmartInterFace_BLL
{
    public static class Utility
    {
        /// <summary>
        /// webserivce地址
        /// </summary>
        public static string WebServiceUrl = "";

        /// <summary>
        /// pda连接服务器是否成功
        /// </summary>
        public static bool Webconn = false;


        public enum IschekType
        {
            norm, not, unusual
        }
        public enum IsTaskRecv
        {
            on=0,ok=2
        }
        public enum PDTaskCheckType
        {
            norm, cancel, defect
        }
        /// <summary>
        /// 任务类别
        /// </summary>
        public enum TaskType
        {
             DdTask=1,PdTask=2,ReMoveStorage=3
        }
        public enum Moditype
        {
            /// <summary>
            /// The numbers are explicit and not in declaration order: RemoveStorage is 5 and
            /// PutStorageRack is 6. All is 0, so casting a stored number must rely on these values.
            /// </summary>
            STakeStock=1,TakeStock=2,StockUp=3,PutStorageRack=6,RemoveStorage=5,All=0,R_OnSale=8,R_Checkware=11
        }



    
       public enum checkWareHouseType
        {
            All,WareHouseValid,WarehouseSize
        }
        public enum checkWareHousefitstatus
        {
            Nocheck, valid, Unvalid
        }
        public enum OrderType
        {
            normal, bill_ejecting, bill_insertime, detial_ergent, detial_warehouse, detial_stocking, detial_stocked
        }
    }
}
