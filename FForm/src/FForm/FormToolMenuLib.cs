/*
 * Static table of toolbar buttons, each with a command ID, caption, shortcut text in its tooltip,
 * and normal and hover images, plus a lookup by ID. Every caller shares the same instances, so
 * changing a returned button changes the table.
 */
using NorlaDor.Control;
using NorlaDor.Ysr.Properties;

namespace FForm
{
    public class FormToolMenuLib
    {
        /// <summary>
        /// Nineteen entries; IDs are not in numeric order, and -100 is the exit entry. Entries with
        /// no shortcut have an empty tooltip rather than null, and each caption equals its small
        /// caption.
        /// </summary>
        public static UBToolButton[] Libs = new UBToolButton[]{
            new UBToolButton(){id = 1000, caption = "서식관리", smallCaption = "서식관리", tooltip = "CTRL+L", toolImage = Resources.selectDoc, overImage = Resources.selectDoc_over},
            new UBToolButton(){id = 1020, caption = "내서식", smallCaption = "내서식", tooltip = "CTRL+N", toolImage = Resources.mydoc, overImage = Resources.selectDoc_over},
            new UBToolButton(){id = 1009, caption = "환자선택", smallCaption = "환자선택", tooltip = "CTRL+O", toolImage = Resources.selPatient, overImage = Resources.selPatient_over},
            new UBToolButton(){id = 1021, caption = "환자발급이력", smallCaption = "환자발급이력", tooltip = "", toolImage = Resources.patientHistory, overImage = Resources.patientHistory_over},
            new UBToolButton(){id = 1022, caption = "서식발급이력", smallCaption = "서식발급이력", tooltip = "", toolImage = Resources.docHistory, overImage = Resources.docHistory_over},
            new UBToolButton(){id = 1001, caption = "입력초기화", smallCaption = "입력초기화", tooltip = "CTRL+R", toolImage = Resources.InitDoc, overImage = Resources.InitDoc_over},
            new UBToolButton(){id = 1003, caption = "저장", smallCaption = "저장", tooltip = "CTRL+S", toolImage = Resources.SaveDoc, overImage = Resources.SaveDoc_over},
            new UBToolButton(){id = 1006, caption = "상병조회", smallCaption = "상병조회", tooltip = "CTRL+1", toolImage = Resources.viewDiag, overImage = Resources.viewDiag_over},
            new UBToolButton(){id = 1004, caption = "증상조회", smallCaption = "증상조회", tooltip = "CTRL+2", toolImage = Resources.viewPhenom, overImage = Resources.viewPhenom_over},
            new UBToolButton(){id = 1005, caption = "처방조회", smallCaption = "처방조회", tooltip = "CTRL+3", toolImage = Resources.viewRecord, overImage = Resources.viewRecord_over},
            new UBToolButton(){id = 1023, caption = "선택기관", smallCaption = "선택기관", tooltip = "", toolImage = Resources.selHospital, overImage = Resources.selHospital_over},
            new UBToolButton(){id = 1008, caption = "발급번호", smallCaption = "발급번호", tooltip = "", toolImage = Resources.issueNumber, overImage = Resources.issueNumber_over},
            new UBToolButton(){id = 1010, caption = "담당의", smallCaption = "담당의", tooltip = "", toolImage = Resources.doctor, overImage = Resources.doctor_over},
            new UBToolButton(){id = 1012, caption = "참고저장", smallCaption = "참고저장", tooltip = "", toolImage = Resources.saveSample, overImage = Resources.saveSample_over},
            new UBToolButton(){id = 1011, caption = "참고열기", smallCaption = "참고열기", tooltip = "", toolImage = Resources.openSample, overImage = Resources.openSample_over},
            new UBToolButton(){id = 1013, caption = "발급조회", smallCaption = "발급조회", tooltip = "CTRL+H", toolImage = Resources.docList, overImage = Resources.docList_over},
            new UBToolButton(){id = 1014, caption = "환경설정", smallCaption = "환경설정", tooltip = "", toolImage = Resources.setup, overImage = Resources.setup_over},
            new UBToolButton(){id = 1015, caption = "출력", smallCaption = "출력", tooltip = "CTRL+P", toolImage = Resources.printDoc, overImage = Resources.printDoc_over},
            new UBToolButton(){id = -100, caption = "종료", smallCaption = "종료", tooltip = "", toolImage = Resources.exit, overImage = Resources.exit_over}
        };

        /// <summary>
        /// Linear search that copies the array into a new list on each call and returns the first
        /// button whose id matches, or null when none does; GetButton(1003) gives the save entry
        /// and GetButton(999) gives null.
        /// </summary>
        public static UBToolButton GetButton(int id)
        {
            return System.Linq.Enumerable.ToList(Libs).Find(x => x.id == id);
        }
    }
}
