/*
 * Plain holder pairing a ucode with its symptom text, with a parameterless constructor.
 */
using NorlaDor.Ysr.Model;

namespace NorlaDor.Ysr.Model
{
    public class UBSymptomData
    {
        public string ucode;
        public string symptom;                // 상용구_exam_plan

        public UBSymptomData(){}
    }
   
}
