/*
 * Pairs a readable, settable result status with a method that accepts individual Result objects.
 */
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    public interface IResult
    {
        ResultStatus Status { set; get; }          
        void AddResult(Result result);
    }
}
