// Stand-in for MonoMod.RuntimeDetour's Hook, detouring through Lib.Harmony.
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MonoMod.RuntimeDetour
{
    /// <summary>
    /// This stub has no Dispose, unlike MonoMod's Hook, so a hook here can't be undone.
    /// </summary>
    public class Hook
    {
        private static readonly Dictionary<MethodBase, Hook> hooks = [];
        [System.ThreadStatic] private static MethodBase passing;
        private readonly MethodBase from;
        private readonly MethodInfo to;
        private readonly object target;
        private readonly System.Delegate orig;

        public Hook(MethodBase from, System.Delegate to) : this(from, to.Method, to.Target) { }

        public Hook(MethodBase from, MethodInfo to, object target = null)
        {
            (this.from, this.to, this.target) = (from, to, target);
            var invoke = to.GetParameters()[0].ParameterType.GetMethod("Invoke");
            var args = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            Expression call = Expression.Call(Expression.Constant(this), nameof(Orig), null,
                Expression.NewArrayInit(typeof(object), args.Select(a => Expression.Convert(a, typeof(object)))));
            if (invoke.ReturnType != typeof(void)) call = Expression.Convert(call, invoke.ReturnType);
            orig = Expression.Lambda(invoke.DeclaringType, call, args).Compile();
            // Only the latest Hook for a method is looked up here, unlike MonoMod, which chains
            // every hook on one method.
            hooks[from] = this;
            new Harmony(nameof(Hook)).Patch(from, new HarmonyMethod(typeof(Hook), from is MethodInfo { ReturnType.Name: not "Void" } ? nameof(Prefix) : nameof(VoidPrefix)));
        }

        private object Orig(object[] args)
        {
            passing = from;
            return from.Invoke(args[0], args[1..]);
        }

        private static bool Prefix(MethodBase __originalMethod, object __instance, object[] __args, ref object __result)
        {
            if (passing == __originalMethod)
            {
                passing = null;
                return true;
            }
            var hook = hooks[__originalMethod];
            __result = hook.to.Invoke(hook.target, [hook.orig, __instance, .. __args]);
            return false;
        }

        private static bool VoidPrefix(MethodBase __originalMethod, object __instance, object[] __args)
        {
            object result = null;
            return Prefix(__originalMethod, __instance, __args, ref result);
        }
    }
}
