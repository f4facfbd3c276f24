// Stand-in for DevExpress.Utils.Function<TResult, T>: a function of one argument.
namespace DevExpress.Utils {
	public delegate TResult Function<TResult, T>(T arg);
}
