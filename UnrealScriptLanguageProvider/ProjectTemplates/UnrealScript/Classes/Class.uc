class $safeprojectname$ extends Object;
