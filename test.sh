#!/usr/bin/env bash
# Builds the site, starts it on 127.0.0.1:$PORT (8090 unless set), drives each job over HTTP, stops it.
cd "$(dirname "$0")" || exit 1
dotnet build src/newwwww/newwwww/newwwww.csproj -nologo -v q || exit 1
export PORT=${PORT:-8090}
B=http://127.0.0.1:$PORT
app=src/newwwww/newwwww
log=$(mktemp) jar=$(mktemp) body=$(mktemp)
passed=0 failed=0

start() {
    ./start.sh >> "$log" 2>&1 &
    site=$!
    for i in $(seq 120); do curl -sf -o /dev/null $B/ && return; sleep 1; done
    echo "the site did not start:"; cat "$log"
}
stop() { kill $site; wait $site; }
req() { curl -s -b "$jar" -c "$jar" -o "$body" -w '%{http_code} %{redirect_url}' "$@"; }
is() { [ "$1" = "$2" ] || { echo "  got '$1', want '$2'"; bad=1; }; }
has() { grep -q "$1" "$body" || { echo "  no '$1'"; bad=1; }; }
run() {
    bad= ; : > "$jar"
    "$2"
    if [ -z "$bad" ]; then passed=$((passed + 1)); echo "ok - $1"; else failed=$((failed + 1)); echo "FAIL - $1"; fi
}

index() {
    is "$(req $B/)" "200 "
    has "<h1>Index</h1>"
}

pages() {
    for p in Index2 Cart About Specials Category Category{1..8} Details Bloggg Blog1 D{1..6} \
        Bloggg2 Bloggg3 Bloggg10 Bloggg11 Insert Gneck Rabta Rabta1 Dmdearngs Register Myaccount Contact; do
        is "$(req $B/Home/$p)" "200 "
        has "<h1>$p</h1>"
    done
    is "$(req $B/Admin/Index1)" "200 "
    has "Welcome to the Online Jewelary Shop"
}

email() { echo "$1$RANDOM$RANDOM@shop.example"; }
register() { req -d "Name=$1&Email=$2&Phone=0123456&Company=Gems&PassWord=$3&Address=1 Road" $B/Home/Add; }
login() { req -d "email=$1&pwd=$2" $B/Home/logIn; }

customer() {
    local email=$(email ann)
    is "$(register Ann $email secret1)" "302 $B/"
    stop; start
    is "$(login $email secret1)" "302 $B/Home/Index2"
    req $B/Home/Index2 > /dev/null
    has "Welcome Ann"
}

logins() {
    local email=$(email bea)
    register Bea $email secret1 > /dev/null
    is "$(login $email wrong1)" "302 $B/Home/Myaccount"
    is "$(register "" x$email secret1)" "302 $B/Home/register"
    is "$(login x$email secret1)" "302 $B/Home/Myaccount"
    is "$(admin)" "302 $B/Admin/Index1"
}

admin() { login admin@shop.example ADMIN_PASSWORD_PLACEHOLDER; }
tok() { req $B/Admin/$1 > /dev/null; sed -n 's/.*Token" .* value="\([^"]*\).*/__RequestVerificationToken=\1/p' "$body"; }
idof() { sqlite3 $app/App_Data/Database1.sqlite "SELECT Id FROM CustomerContact WHERE Email = '$1'"; }

guard() {
    local email=$(email cy)
    register Cy $email secret1 > /dev/null
    admin > /dev/null
    local t=$(tok update)
    sed -i /SessionId/d "$jar"
    for p in Index update delete "update1 -d $t&email=$email&pwd=changed1" "delete1 -d $t&id=$(idof $email)"; do
        is "$(req $B/Admin/$p)" "302 $B/Home/myaccount"
    done
    is "$(login $email secret1)" "302 $B/Home/Index2"
    admin > /dev/null
    for p in Index update delete; do is "$(req $B/Admin/$p)" "200 "; done
}

update() {
    local email=$(email di)
    register Di $email secret1 > /dev/null
    admin > /dev/null
    local form="name=Di&email=$email&phone=1&company=C&address=A"
    is "$(req -d "$(tok update)&$form&pwd=changed1" $B/Admin/update1)" "200 "
    has "<h1>update1</h1>"
    req -d "$form&pwd=other11" $B/Admin/update1 > /dev/null
    is "$(login $email changed1)" "302 $B/Home/Index2"
    is "$(login $email secret1)" "302 $B/Home/Myaccount"
}

delete() {
    local email=$(email ed)
    register Ed $email secret1 > /dev/null
    admin > /dev/null
    is "$(req -d "$(tok delete)&id=$(idof $email)" $B/Admin/delete1)" "302 $B/Admin/Index1"
    is "$(login $email secret1)" "302 $B/Home/Myaccount"
}

upload() {
    local dir=$(mktemp -d)
    echo ring > $dir/ring; echo pearl > $dir/pearl
    is "$(req -F "files=@$dir/ring;filename=a$$.txt" -F "files=@$dir/pearl;filename=a$$.txt" $B/Home/Save)" "200 "
    has "<h1>Contact</h1>"
    is "$(cat $app/Files/a$$.txt.* | sort)" "$(cat $dir/pearl $dir/ring)"
    rm -rf $dir $app/Files/a$$.txt.*
}

start
run "the kernel builds HomeController: / answers with Index" index
run "every page opens with its heading" pages
run "a customer registers, and logs in after a restart" customer
run "a wrong password and a nameless registration go back; the administrator's pair opens Admin/Index1" logins
run "only the administrator opens the admin pages, updates or deletes" guard
run "the administrator changes a customer's password, and only with the form's token" update
run "the administrator deletes a customer" delete
run "two files of one name uploaded from Contact are both stored under Files" upload
stop
echo "$passed passed, $failed failed"
[ $failed = 0 ]
