Side story 2
end()
